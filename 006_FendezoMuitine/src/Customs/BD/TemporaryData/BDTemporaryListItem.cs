/*
 * A row of the declaration's temporary lists that builds all its document items in one
 * constructor, each owned by this row and named after its property through nameof. Amount and
 * Units are views over Quantity and UnitCode, so list controllers that edit them change those
 * items. Good and Document find the surrounding good and declaration: Good walks up the parent
 * chain, and Document uses an explicitly set field or else the base. Bd is routed through
 * Document, so code that holds only the base type still sees an explicitly set declaration.
 */
using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public class BDTemporaryListItem : BDHeaderListItem
    {
        /// <summary>
        /// Chains to the parent constructor with null, so a row made without a parent gets the same
        /// items as one made with a parent.
        /// </summary>
        public BDTemporaryListItem() : this(null)
        {
        }

        public BDTemporaryListItem(IDocument parent) : base(parent)
        {
            // Items are named by nameof, so renaming a property changes the name passed to its
            // item.
            PKodasKPN = new KpnReferenceItem(this, nameof(PKodasKPN));
            // The four reference items are created with their first two arguments null.
            CountryCode = new DocumentReferenceItem<string>(null, null, this, nameof(CountryCode));
            Prefer = new DocumentReferenceItem<string>(null, null, this, nameof(Prefer));
            UnitCode = new DocumentReferenceItem<string>(null, null, this, nameof(UnitCode));
            IPakr = new DocumentReferenceItem<string>(null, null, this, nameof(IPakr));
            MData = new DocumentItem<DateTime>(this, nameof(MData));
            InfoType = new DocumentItem<string>(this, nameof(InfoType));
            Langel = new DocumentItem<string>(this, nameof(Langel));
            TotalCompensationQuantity = new DocumentItem<decimal>(this, nameof(TotalCompensationQuantity));
            TotalCompensationValue = new DocumentItem<decimal>(this, nameof(TotalCompensationValue));
            TotalCompensationDutyValue = new DocumentItem<decimal>(this, nameof(TotalCompensationDutyValue));
            TotalReimportedCompensationQuantity = new DocumentItem<decimal>(this, nameof(TotalReimportedCompensationQuantity));
            TotalReimportedCompensationValue = new DocumentItem<decimal>(this, nameof(TotalReimportedCompensationValue));
            CompensationHeaderTaxTotal = new DocumentItem<decimal>(this, nameof(CompensationHeaderTaxTotal));
            OutgoingGoodsTaxTotal = new DocumentItem<decimal>(this, nameof(OutgoingGoodsTaxTotal));
            CompensationAndOutgoingDifference = new DocumentItem<decimal>(this, nameof(CompensationAndOutgoingDifference));
            // Each row gets its own AdditionalUnitsList, owned by this row.
            AdditionalUnits = new AdditionalUnitsList(this, nameof(AdditionalUnits));
            CountryName = new DocumentItem<string>(this, nameof(CountryName));
            D321 = new DocumentItem<int>(this, nameof(D321));
            Kiekis = new DocumentItem<int>(this, nameof(Kiekis));
            MSuma = new DocumentItem<decimal>(this, nameof(MSuma));
            MZymos = new DocumentItem<string>(this, nameof(MZymos));
            PKodas = new DocumentItem<string>(this, nameof(PKodas));
            PrPav1 = new DocumentItem<string>(this, nameof(PrPav1));
            PrPav2 = new DocumentItem<string>(this, nameof(PrPav2));
            PrPav3 = new DocumentItem<string>(this, nameof(PrPav3));
            PrViet = new DocumentItem<int>(this, nameof(PrViet));
            Quantity = new DocumentItem<decimal>(this, nameof(Quantity));
            Verte = new DocumentItem<decimal>(this, nameof(Verte));
            Amokskd = new DocumentItem<string>(this, nameof(Amokskd));
            MMokskd = new DocumentItem<string>(this, nameof(MMokskd));
        }

        /// <summary>
        /// Plain properties such as this one are not document items, so the constructor does not
        /// create them and they are not among the row's named items.
        /// </summary>
        public bool AlwaysPerformValidation { get; set; }

        public DocumentItem<string> CountryName { get; }

        public DocumentItem<int> D321 { get; }

        public DocumentItem<int> Kiekis { get; }

        public DocumentItem<decimal> MSuma { get; }

        public DocumentItem<string> MZymos { get; }

        public DocumentItem<string> PKodas { get; }

        public DocumentItem<string> PrPav1 { get; }

        public DocumentItem<string> PrPav2 { get; }

        public DocumentItem<string> PrPav3 { get; }

        public DocumentItem<int> PrViet { get; }

        public DocumentItem<decimal> Quantity { get; }

        public DocumentItem<decimal> Verte { get; }

        public DocumentItem<string> Amokskd { get; }

        public DocumentItem<string> MMokskd { get; }

        public KpnReferenceItem PKodasKPN { get; }

        public DocumentReferenceItem<string> CountryCode { get; }

        public DocumentReferenceItem<string> Prefer { get; }

        public DocumentReferenceItem<string> UnitCode { get; }

        public DocumentReferenceItem<string> IPakr { get; }

        public DocumentItem<DateTime> MData { get; }

        /// <summary>
        /// The amount of the units lists: the row's quantity (their row controller edits the
        /// Amount column in the Quantity box).
        /// </summary>
        public DocumentItem<decimal> Amount => Quantity;

        public DocumentItem<string> InfoType { get; }

        public DocumentItem<string> Langel { get; }

        public DocumentItem<decimal> TotalCompensationQuantity { get; }

        public DocumentItem<decimal> TotalCompensationValue { get; }

        public DocumentItem<decimal> TotalCompensationDutyValue { get; }

        public DocumentItem<decimal> TotalReimportedCompensationQuantity { get; }

        public DocumentItem<decimal> TotalReimportedCompensationValue { get; }

        public DocumentItem<decimal> CompensationHeaderTaxTotal { get; }

        public DocumentItem<decimal> OutgoingGoodsTaxTotal { get; }

        public DocumentItem<decimal> CompensationAndOutgoingDifference { get; }

        public AdditionalUnitsList AdditionalUnits { get; }

        /// <summary>
        /// Units of the row's goods code, as the tariff gives them: the row's unit code (their
        /// row controller edits the Units column in the UnitCode picker).
        /// </summary>
        public string Units { get => UnitCode.Value; set => UnitCode.Value = value; }

        /// <summary>
        /// The row is used (chosen) in the list it is picked from.
        /// </summary>
        public bool Naud { get; set; }

        public string Prpav2Full { get; set; }

        public string MtVntFull { get; set; }

        /// <summary>
        /// The good the row belongs to: the first good up the parent chain.
        /// </summary>
        public BDGood Good
        {
            // Walks up one parent at a time and returns the first BDGood it meets, or null when
            // the chain ends without one; for example, a row whose parent is a list whose parent
            // is a BDGood returns that good after two steps. The walk is repeated on every read
            // and nothing is cached.
            get
            {
                IDocument node = Parent;
                while (node != null)
                {
                    if (node is BDGood good)
                        return good;
                    node = node.Parent;
                }
                return null;
            }
        }

        /// <summary>
        /// The explicitly set declaration; while it is null, Document falls back to the base's
        /// document.
        /// </summary>
        private BDDocument document;

        /// <summary>
        /// The declaration; set for a row that is not (yet) inside the declaration's parts.
        /// </summary>
        public new BDDocument Document
        {
            // The set field wins; otherwise the base document is used only if it is a BDDocument,
            // and any other type gives null.
            get { return document ?? base.Document as BDDocument; }
            // Setting null restores the fallback to the base document.
            set { document = value; }
        }

        /// <summary>
        /// Document hides the base member with new, so a caller holding this row as its base type
        /// reads the base Document; Bd is an override, so it applies the explicit field there too.
        /// </summary>
        public override BDDocument Bd => Document;
    }
}
