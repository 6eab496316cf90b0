namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Who holds a document's lock.
    /// </summary>
    public class DocumentLockInfo
    {
        public string User { get; set; }
    }
}
