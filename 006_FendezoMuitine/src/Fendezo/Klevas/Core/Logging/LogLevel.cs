namespace Fendezo.Klevas.Core.Logging
{
    /// <summary>
    /// How much a data task writes to its log: Information the steps only, Debug also each item.
    /// </summary>
    public enum LogLevel
    {
        Information,
        Debug
    }
}
