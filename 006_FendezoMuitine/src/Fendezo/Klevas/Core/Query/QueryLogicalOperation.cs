namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// How a condition joins the one before it.
    /// </summary>
    public enum QueryLogicalOperation
    {
        And = 0,
        Or
    }
}
