/*
 * Modes of MsStorageHeadByBdDocumentCreator; Synchronize is the only value.
 */
namespace Fendezo.Muitine.Core.Reports
{
    public enum MsHeadByBdDocumentMode
    {
        Synchronize
    }
}
