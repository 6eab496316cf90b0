/*
 * One goods item of the shipment. It holds masses, units, a description, the origin and a duty
 * total as items, the commodity code and procedure as child groups, three amounts, an exporter,
 * and lists of documents, additional procedures, information, authorisations, packaging and tax
 * bases. The HxDocumentListItem base adds sequenceNumber before all of these.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class GoodsItemGroup : HxDocumentListItem
    {
        public GoodsItemGroup()
        {
            CreateItems();
        }

        public GoodsItemGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            // Held as a string apart from the inherited int sequenceNumber, and nothing here keeps
            // the two equal.
            goodsItemNumber = new DocumentItem<string>(this, nameof(goodsItemNumber));
            // grossMass and netMass are separate decimal items, set independently of each other
            // and of the shipment's grossMass.
            grossMass = new DocumentItem<decimal>(this, nameof(grossMass));
            netMass = new DocumentItem<decimal>(this, nameof(netMass));
            referenceNumberUCR = new DocumentItem<string>(this, nameof(referenceNumberUCR));
            supplementaryUnits = new DocumentItem<decimal>(this, nameof(supplementaryUnits));
            descriptionOfGoods = new DocumentItem<string>(this, nameof(descriptionOfGoods));
            countryOfOrigin = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.Salys.salys), "kodas", this, nameof(countryOfOrigin));
            // Passes null where countryOfOrigin passes the salys classification type.
            typeOfGoods = new DocumentReferenceItem<string>(null, "kodas", this, nameof(typeOfGoods));
            totalDutiesAndTaxesAmount = new DocumentItem<decimal>(this, nameof(totalDutiesAndTaxesAmount));
            // CommodityCodeGroup splits its typed code into the HS and CN items on every change,
            // so setting CommodityCode.calculateKpnCode fills both.
            CommodityCode = new CommodityCodeGroup(this);
            Procedure = new ProcedureGroup(this);
            AdditionalProcedure = new HxDocumentListItemList<AdditionalProcedureGroup>(this, nameof(AdditionalProcedure));
            // These are three separate AmountGroup instances, each with its own amount and
            // currency, so their currencies may differ.
            IntrinsicValue = new AmountGroup(this);
            TransportCostsToDestination = new AmountGroup(this);
            PostalValue = new AmountGroup(this);
            // An item-level exporter, separate from GoodsShipment.Exporter, and neither is copied
            // into the other here.
            Exporter = new HxCompanyGroup(this);
            // PreviousDocument and SupportingDocument share the DocumentInfoGroup entry type and
            // differ only by their list name, while TransportDocument uses
            // TransportDocumentInfoGroup.
            PreviousDocument = new HxDocumentListItemList<DocumentInfoGroup>(this, nameof(PreviousDocument));
            SupportingDocument = new HxDocumentListItemList<DocumentInfoGroup>(this, nameof(SupportingDocument));
            TransportDocument = new HxDocumentListItemList<TransportDocumentInfoGroup>(this, nameof(TransportDocument));
            AdditionalInformation = new HxDocumentListItemList<AdditionalInformationGroup>(this, nameof(AdditionalInformation));
            Authorisation = new HxDocumentListItemList<AuthorisationGroup>(this, nameof(Authorisation));
            Packaging = new HxDocumentListItemList<PackagingGroup>(this, nameof(Packaging));
            // The list holds TaxBaseInfoGroup entries, but nameof passes the property name
            // DutiesAndTaxesInfo, not the entry type.
            DutiesAndTaxesInfo = new HxDocumentListItemList<TaxBaseInfoGroup>(this, nameof(DutiesAndTaxesInfo));
        }

        public DocumentItem<string> goodsItemNumber { get; private set; }

        public DocumentItem<decimal> grossMass { get; private set; }

        public DocumentItem<decimal> netMass { get; private set; }

        public DocumentItem<string> referenceNumberUCR { get; private set; }

        public DocumentItem<decimal> supplementaryUnits { get; private set; }

        public DocumentItem<string> descriptionOfGoods { get; private set; }

        public DocumentReferenceItem<string> countryOfOrigin { get; private set; }

        public DocumentReferenceItem<string> typeOfGoods { get; private set; }

        /// <summary>
        /// Set on its own, and it is not summed from the DutiesAndTaxesInfo entries here.
        /// </summary>
        public DocumentItem<decimal> totalDutiesAndTaxesAmount { get; private set; }

        public CommodityCodeGroup CommodityCode { get; private set; }

        public ProcedureGroup Procedure { get; private set; }

        public HxDocumentListItemList<AdditionalProcedureGroup> AdditionalProcedure { get; private set; }

        public AmountGroup IntrinsicValue { get; private set; }

        public AmountGroup TransportCostsToDestination { get; private set; }

        public AmountGroup PostalValue { get; private set; }

        public HxCompanyGroup Exporter { get; private set; }

        public HxDocumentListItemList<DocumentInfoGroup> PreviousDocument { get; private set; }

        public HxDocumentListItemList<DocumentInfoGroup> SupportingDocument { get; private set; }

        public HxDocumentListItemList<TransportDocumentInfoGroup> TransportDocument { get; private set; }

        public HxDocumentListItemList<AdditionalInformationGroup> AdditionalInformation { get; private set; }

        public HxDocumentListItemList<AuthorisationGroup> Authorisation { get; private set; }

        public HxDocumentListItemList<PackagingGroup> Packaging { get; private set; }

        public HxDocumentListItemList<TaxBaseInfoGroup> DutiesAndTaxesInfo { get; private set; }
    }
}
