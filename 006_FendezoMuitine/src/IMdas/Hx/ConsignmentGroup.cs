/*
 * Holds consignment data: a gross mass, the border transport mode from the transpor
 * classification, and child groups for the active border transport means, the carrier and two
 * locations. All of them are created once, with this group as their parent.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class ConsignmentGroup : DocumentGroup
    {
        public ConsignmentGroup()
        {
            CreateItems();
        }

        public ConsignmentGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            grossMass = new DocumentItem<decimal>(this, nameof(grossMass));
            modeOfTransportAtBorder = new DocumentReferenceItem<string>(typeof(Fendezo.Muitine.Basic.Classification.TransportoRusys.transpor), "kodas", this, nameof(modeOfTransportAtBorder));
            ActiveBorderTransportMeans = new ActiveBorderTransportMeansGroup(this);
            Carrier = new CarrierGroup(this);
            LocationOfGoods = new LocationOfGoodsGroup(this);
            // Built the same way as LocationOfGoods, with no name argument, so only the property
            // that holds each one tells the two apart.
            StoringLocation = new LocationOfGoodsGroup(this);
        }

        /// <summary>
        /// Stored apart from GoodsShipmentGroup.grossMass and each goods item's grossMass, and
        /// nothing here sums them.
        /// </summary>
        public DocumentItem<decimal> grossMass { get; private set; }

        public DocumentReferenceItem<string> modeOfTransportAtBorder { get; private set; }

        public ActiveBorderTransportMeansGroup ActiveBorderTransportMeans { get; private set; }

        public CarrierGroup Carrier { get; private set; }

        public LocationOfGoodsGroup LocationOfGoods { get; private set; }

        public LocationOfGoodsGroup StoringLocation { get; private set; }
    }
}
