namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// A query template whose result rows can be marked.
    /// </summary>
    public interface IQueryRecordStatusHolder : IRecordStatusHolder
    {
    }
}
