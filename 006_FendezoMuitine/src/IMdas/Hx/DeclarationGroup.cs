/*
 * Builds the whole declaration tree, with header items, office references, party groups and lists,
 * each created in CreateItems with this group as parent. Goods data hang below GoodsShipment,
 * which holds the consignment and the goods items, so callers walk down from here. Every member is
 * fixed at construction except ControlNotification, which starts null until a caller assigns one
 * and must be null-checked before use.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// The declaration of an IMDAS document (H6/H7 import, export and exit messages).
    /// </summary>
    public class DeclarationGroup : DocumentGroup
    {
        public DeclarationGroup()
        {
            CreateItems();
        }

        public DeclarationGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            // lrn and mrn are plain string items, and nothing here derives one from the other or
            // checks their format.
            lrn = new DocumentItem<string>(this, nameof(lrn));
            mrn = new DocumentItem<string>(this, nameof(mrn));
            // declarationType is a free string item, while additionalDeclarationType is a
            // reference item tied to the dekltip classification.
            declarationType = new DocumentItem<string>(this, nameof(declarationType));
            additionalDeclarationType = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.DeklaracijuTipai.dekltip), "kodas", this, nameof(additionalDeclarationType));
            arrivalNotificationDateAndTime = new DocumentItem<DateTime?>(this, nameof(arrivalNotificationDateAndTime));
            // A plain flag item that is independent of ConsignmentGroup.StoringLocation, which
            // this group does not read.
            IsStoring = new DocumentItem<bool>(this, nameof(IsStoring));
            // The import and export offices are single reference items to postai. The actual exit
            // office is instead a nested CustomsOfficeGroup with its own referenceNumber.
            CustomsOfficeOfImportReference = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.MuitinesIstaigos.postai), "kodas", this, nameof(CustomsOfficeOfImportReference));
            CustomsOfficeOfExportReference = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.MuitinesIstaigos.postai), "kodas", this, nameof(CustomsOfficeOfExportReference));
            CustomsOfficeOfExitActual = new CustomsOfficeGroup(this);
            Invalidation = new InvalidationGroup(this);
            GoodsShipment = new GoodsShipmentGroup(this);
            // Importer, Declarant and PersonPayingCustomsDuty are three separate HxCompanyGroup
            // instances, so filling one leaves the others unchanged.
            Importer = new HxCompanyGroup(this);
            Declarant = new HxCompanyGroup(this);
            Representative = new RepresentativeGroup(this);
            PersonPayingCustomsDuty = new HxCompanyGroup(this);
            // Distinct from EnquiryProcedure.ExitCarrier, and the two carriers are neither linked
            // nor copied.
            ExitCarrier = new CarrierGroup(this);
            PostalCharges = new AmountGroup(this);
            EnquiryProcedure = new EnquiryProcedureGroup(this);
            // The four lists get their property names through nameof, so renaming a property
            // changes the name each list is created with.
            ManifestItem = new HxDocumentListItemList<ManifestItemGroup>(this, nameof(ManifestItem));
            Guarantee = new HxDocumentListItemList<GuaranteeGroup>(this, nameof(Guarantee));
            Authorisation = new HxDocumentListItemList<AuthorisationGroup>(this, nameof(Authorisation));
            RequestedDocument = new HxDocumentListItemList<RequestedDocumentGroup>(this, nameof(RequestedDocument));
        }

        public DocumentItem<string> lrn { get; private set; }

        public DocumentItem<string> mrn { get; private set; }

        public DocumentItem<string> declarationType { get; private set; }

        public DocumentReferenceItem<string> additionalDeclarationType { get; private set; }

        public DocumentItem<DateTime?> arrivalNotificationDateAndTime { get; private set; }

        public DocumentItem<bool> IsStoring { get; private set; }

        public DocumentReferenceItem<string> CustomsOfficeOfImportReference { get; private set; }

        public DocumentReferenceItem<string> CustomsOfficeOfExportReference { get; private set; }

        public CustomsOfficeGroup CustomsOfficeOfExitActual { get; private set; }

        public InvalidationGroup Invalidation { get; private set; }

        public GoodsShipmentGroup GoodsShipment { get; private set; }

        public HxCompanyGroup Importer { get; private set; }

        public HxCompanyGroup Declarant { get; private set; }

        public RepresentativeGroup Representative { get; private set; }

        public HxCompanyGroup PersonPayingCustomsDuty { get; private set; }

        public CarrierGroup ExitCarrier { get; private set; }

        public AmountGroup PostalCharges { get; private set; }

        public EnquiryProcedureGroup EnquiryProcedure { get; private set; }

        public HxDocumentListItemList<ManifestItemGroup> ManifestItem { get; private set; }

        public HxDocumentListItemList<GuaranteeGroup> Guarantee { get; private set; }

        public HxDocumentListItemList<AuthorisationGroup> Authorisation { get; private set; }

        public HxDocumentListItemList<RequestedDocumentGroup> RequestedDocument { get; private set; }

        /// <summary>
        /// The control notification the customs sent for the declaration, or null.
        /// </summary>
        public ControlNotificationGroup ControlNotification { get; set; }
    }
}
