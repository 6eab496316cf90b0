namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Where the package manager reads a document from.
    /// </summary>
    public enum MuitineDocumentLocation
    {
        Local = 0,
        Database,
        DataBaseStored,
        Draft,
        Archive,
        archive,
        CustomsDocumentArchive,
        TraderArchive,
        MemorySource,
        Outbox,
        Undelivered,
        Storage,
        Warehouse,
        EXT,
        svs,
        Talrotix
    }
}
