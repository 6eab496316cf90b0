/*
 * Gathers enquiry procedure data: the enquiryInformationCode430COM reference, an exit date, its
 * own exit carrier and actual exit office, and a list of alternative evidence entries, all
 * parented to this group.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class EnquiryProcedureGroup : DocumentGroup
    {
        public EnquiryProcedureGroup()
        {
            CreateItems();
        }

        public EnquiryProcedureGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            enquiryInformationCode430COM = new DocumentReferenceItem<string>(null, "kodas", this, nameof(enquiryInformationCode430COM));
            // A nullable date item, so it can hold no date at all.
            exitDate = new DocumentItem<DateTime?>(this, nameof(exitDate));
            // These are new instances, independent of the declaration's ExitCarrier and
            // CustomsOfficeOfExitActual.
            ExitCarrier = new CarrierGroup(this);
            CustomsOfficeOfExitActual = new CustomsOfficeGroup(this);
            AlternativeEvidence = new HxDocumentListItemList<AlternativeEvidenceGroup>(this, nameof(AlternativeEvidence));
        }

        public DocumentReferenceItem<string> enquiryInformationCode430COM { get; private set; }

        public DocumentItem<DateTime?> exitDate { get; private set; }

        public CarrierGroup ExitCarrier { get; private set; }

        public CustomsOfficeGroup CustomsOfficeOfExitActual { get; private set; }

        public HxDocumentListItemList<AlternativeEvidenceGroup> AlternativeEvidence { get; private set; }
    }
}
