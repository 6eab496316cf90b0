namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// A row that names the column holding its document's date.
    /// </summary>
    public interface IDocumentDateNameHolder
    {
        string DocumentDateName { get; }
    }
}
