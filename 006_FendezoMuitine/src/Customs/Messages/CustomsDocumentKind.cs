/*
 * Names customs document kinds. Case marks separate members, so Import and IMPORT differ. Values
 * count from zero in declaration order, so inserting a member shifts the numbers of those after
 * it.
 */
namespace Fendezo.Muitine.Customs.Messages
{
    public enum CustomsDocumentKind
    {
        Arriving,
        AssignedProcedure,
        B,
        Bc,
        COMPLEMENTS,
        Clearence,
        EXPORT,
        EXPORT_OTHER_COUNTRY_EXIT,
        EXPORT_OTHER_COUNTRY_MOV,
        From,
        IMPORT,
        IMPORT_COMPLEMENTS,
        IVartai,
        Import,
        MIF,
        PervezimoVartai,
        PreliminaryProcessingProcedure,
        RedInvoice,
        Transit,
        Tripartite
    }
}
