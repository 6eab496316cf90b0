namespace Fendezo.Klevas.Core.Utilities
{
    public enum NumberToTextMode
    {
        /// <summary>
        /// An amount of money: the whole euros in words, then the cents.
        /// </summary>
        Money
    }
}
