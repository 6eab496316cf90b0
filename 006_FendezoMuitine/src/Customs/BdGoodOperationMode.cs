/*
 * Lists the good operation modes: deletions, imports first or last with or without templates,
 * insertion, and the creation or updating of documents; AfterValueChanged is the zero value.
 */
namespace Fendezo.Muitine.Customs
{
    public enum BdGoodOperationMode
    {
        AfterValueChanged,
        DeleteAdditionalInfo,
        DeleteAll,
        DeletePacking,
        DeleteTaxes,
        ExemptionDocumentCreation,
        ImportFirst,
        ImportFirstTemplate,
        ImportLast,
        ImportLastTemplate,
        ImportTemplateForAll,
        Insert,
        Insertion,
        PreferencialDocumentCreation,
        PreferencialDocumentUpdation,
        PresubmittedDocumentCreation,
        PresubmittedDocumentUpdation
    }
}
