/*
 * Groups everything shipped under one declaration. It holds a UCR reference, a gross mass, a goods
 * count, the consignment, the goods item list, a location, transport costs, an exporter, and
 * shipment-level document, information and fiscal reference lists. Goods items sit in GoodsItem,
 * each with its own sequenceNumber and lists.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class GoodsShipmentGroup : DocumentGroup
    {
        public GoodsShipmentGroup()
        {
            CreateItems();
        }

        public GoodsShipmentGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            referenceNumberUCR = new DocumentItem<string>(this, nameof(referenceNumberUCR));
            // The shipment's gross mass, stored apart from Consignment.grossMass and each goods
            // item's grossMass.
            grossMass = new DocumentItem<decimal>(this, nameof(grossMass));
            // A stored int that is not derived from the GoodsItem entries here, so a caller keeps
            // it in step with that list.
            GoodsCount = new DocumentItem<int>(this, nameof(GoodsCount));
            Consignment = new ConsignmentGroup(this);
            GoodsItem = new HxDocumentListItemList<GoodsItemGroup>(this, nameof(GoodsItem));
            // A separate instance from Consignment.LocationOfGoods, so values set on one are not
            // seen on the other.
            LocationOfGoods = new LocationOfGoodsGroup(this);
            TransportCostsToDestination = new AmountGroup(this);
            Exporter = new HxCompanyGroup(this);
            TransportDocument = new HxDocumentListItemList<TransportDocumentInfoGroup>(this, nameof(TransportDocument));
            SupportingDocument = new HxDocumentListItemList<DocumentInfoGroup>(this, nameof(SupportingDocument));
            PreviousDocument = new HxDocumentListItemList<DocumentInfoGroup>(this, nameof(PreviousDocument));
            AdditionalInformation = new HxDocumentListItemList<AdditionalInformationGroup>(this, nameof(AdditionalInformation));
            AdditionalFiscalReference = new HxDocumentListItemList<AdditionalFiscalReferenceGroup>(this, nameof(AdditionalFiscalReference));
        }

        public DocumentItem<string> referenceNumberUCR { get; private set; }

        public DocumentItem<decimal> grossMass { get; private set; }

        public DocumentItem<int> GoodsCount { get; private set; }

        public ConsignmentGroup Consignment { get; private set; }

        public HxDocumentListItemList<GoodsItemGroup> GoodsItem { get; private set; }

        public LocationOfGoodsGroup LocationOfGoods { get; private set; }

        public AmountGroup TransportCostsToDestination { get; private set; }

        public HxCompanyGroup Exporter { get; private set; }

        public HxDocumentListItemList<TransportDocumentInfoGroup> TransportDocument { get; private set; }

        public HxDocumentListItemList<DocumentInfoGroup> SupportingDocument { get; private set; }

        public HxDocumentListItemList<DocumentInfoGroup> PreviousDocument { get; private set; }

        public HxDocumentListItemList<AdditionalInformationGroup> AdditionalInformation { get; private set; }

        public HxDocumentListItemList<AdditionalFiscalReferenceGroup> AdditionalFiscalReference { get; private set; }

        /// <summary>
        /// A read-only string view of referenceNumberUCR.Value, differing from the item property
        /// only by its leading capital.
        /// </summary>
        public string ReferenceNumberUCR => referenceNumberUCR.Value;
    }
}
