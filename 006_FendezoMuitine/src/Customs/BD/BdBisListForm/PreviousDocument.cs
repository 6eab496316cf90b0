/*
 * Describes one previous-document row of the goods list: document items hold the edited values,
 * and several plain properties either pass through to those items or keep values of their own. The
 * parameterless constructor chains with a null parent, so both paths create the same nine items.
 * Most reference items get null for type and field; only typeOfPackages names a lookup, pakuot by
 * its kodas field.
 */
using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.BdBisListForm
{
    public class PreviousDocument : BDGoodListItem
    {
        public PreviousDocument() : this(null)
        {
        }

        public PreviousDocument(IDocument parent) : base(parent)
        {
            D40PRKNR = new DocumentReferenceItem<string>(null, null, this, nameof(D40PRKNR));
            D40PRKNRS = new DocumentItem<string>(this, nameof(D40PRKNRS));
            INUMER = new DocumentItem<string>(this, nameof(INUMER));
            numberOfPackages = new DocumentItem<int>(this, nameof(numberOfPackages));
            quantity = new DocumentItem<decimal>(this, nameof(quantity));
            POriginPicker = new DocumentReferenceItem<string>(null, null, this, nameof(POriginPicker));
            KodasOriginPicker = new DocumentReferenceItem<string>(null, null, this, nameof(KodasOriginPicker));
            D40NPicker = new DocumentReferenceItem<string>(null, null, this, nameof(D40NPicker));
            typeOfPackages = new DocumentReferenceItem<string>(typeof(Basic.Classification.Pakuotes.pakuot), "kodas", this, nameof(typeOfPackages));
        }

        public DocumentReferenceItem<string> D40PRKNR { get; }

        public DocumentItem<string> D40PRKNRS { get; }

        public DocumentItem<string> INUMER { get; }

        public DocumentItem<int> numberOfPackages { get; }

        public DocumentItem<decimal> quantity { get; }

        public DocumentReferenceItem<string> POriginPicker { get; }

        public DocumentReferenceItem<string> KodasOriginPicker { get; }

        public DocumentReferenceItem<string> D40NPicker { get; }

        public DocumentReferenceItem<string> typeOfPackages { get; }

        /// <summary>
        /// These auto properties are not linked to any document item: quantityText and
        /// numberOfPackagesText keep their own values apart from quantity and numberOfPackages.
        /// </summary>
        public int goodsItemIdentifier { get; set; }

        public decimal quantityText { get; set; }

        public string measurementUnitAndQualifier { get; set; }

        public int numberOfPackagesText { get; set; }

        public string IgrGoodsText { get; set; }

        public string IPAVADText
        {
            get { return IPAVAD.Value; }
            set { IPAVAD.Value = value; }
        }

        /// <summary>
        /// ReferencePlain and INUMER are two views of one value: writing either changes what the
        /// other returns.
        /// </summary>
        public string ReferencePlain
        {
            get { return INUMER.Value; }
            set { INUMER.Value = value; }
        }

        /// <summary>
        /// IssueDatePlain is a non-nullable DateTime, read from and written to the inherited IDATA
        /// item.
        /// </summary>
        public DateTime IssueDatePlain
        {
            get { return IDATA.Value; }
            set { IDATA.Value = value; }
        }

        /// <summary>
        /// IKODASText goes through KodasOriginPicker, not through a separate Kodas item.
        /// </summary>
        public string IKODASText
        {
            get { return KodasOriginPicker.Value; }
            set { KodasOriginPicker.Value = value; }
        }

        public string typeOfPackagesText
        {
            get { return typeOfPackages.Value; }
            set { typeOfPackages.Value = value; }
        }
    }
}
