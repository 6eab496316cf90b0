namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Who may edit a document another user has open (the server editions' locking).
    /// </summary>
    public enum MuitineDocumentLockingMode
    {
        None,
        Owner,
        OwnerAndAdministrator,
        Everyone
    }
}
