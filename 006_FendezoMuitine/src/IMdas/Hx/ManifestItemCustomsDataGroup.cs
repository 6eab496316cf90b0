/*
 * A list row holding customs data for one manifest item: an MRN, a goods item number, gross and
 * net mass, and a package count. Each value lives in a DocumentItem. The ...Plain properties read
 * and write that item's Value directly, so setting one changes the document item itself.
 * TransportDocumentDataGroup keeps these rows in its CustomsData list.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class ManifestItemCustomsDataGroup : HxDocumentListItem
    {
        public ManifestItemCustomsDataGroup()
        {
            CreateItems();
        }

        public ManifestItemCustomsDataGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            mrn = new DocumentItem<string>(this, nameof(mrn));
            goodsItemNumber = new DocumentItem<int>(this, nameof(goodsItemNumber));
            // The masses are decimal items, matching the decimal masses of HxSourceGoodsItem and
            // hxarch2.
            grossMass = new DocumentItem<decimal>(this, nameof(grossMass));
            netMass = new DocumentItem<decimal>(this, nameof(netMass));
            numberOfPackages = new DocumentItem<int>(this, nameof(numberOfPackages));
        }

        public DocumentItem<string> mrn { get; private set; }

        public DocumentItem<int> goodsItemNumber { get; private set; }

        public DocumentItem<decimal> grossMass { get; private set; }

        public DocumentItem<decimal> netMass { get; private set; }

        public DocumentItem<int> numberOfPackages { get; private set; }

        /// <summary>
        /// Wraps sequenceNumber, which is not declared here but inherited through
        /// HxDocumentListItem.
        /// </summary>
        public int sequenceNumberPlain
        {
            get { return sequenceNumber.Value; }
            set { sequenceNumber.Value = value; }
        }

        public string mrnPlain
        {
            get { return mrn.Value; }
            set { mrn.Value = value; }
        }

        public int goodsItemNumberPlain
        {
            get { return goodsItemNumber.Value; }
            set { goodsItemNumber.Value = value; }
        }

        public decimal grossMassPlain
        {
            get { return grossMass.Value; }
            set { grossMass.Value = value; }
        }

        public decimal netMassPlain
        {
            get { return netMass.Value; }
            set { netMass.Value = value; }
        }

        public int numberOfPackagesPlain
        {
            get { return numberOfPackages.Value; }
            set { numberOfPackages.Value = value; }
        }
    }
}
