namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// How the row limit goes into the SQL.
    /// </summary>
    public enum LimitExecuteMode
    {
        AddToLimitString = 0,
        NoLimit
    }
}
