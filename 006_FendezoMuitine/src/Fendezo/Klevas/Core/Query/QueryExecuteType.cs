namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// How a template's query runs: Subquery results are never limited.
    /// </summary>
    public enum QueryExecuteType
    {
        Query = 0,
        Subquery,
        Big,
        Classificator,
        Parallel
    }
}
