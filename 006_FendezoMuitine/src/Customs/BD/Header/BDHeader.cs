/*
 * Holds the header of a declaration: plain items, reference items and box groups, all created in
 * the constructor with the header as their owner. The constructor also links MifDistributeToGoods
 * with MifRows.DistributeToGoods in both directions. It also makes a change of box 22's currency
 * write that currency's rate into box 23, except while Bd's IsPrepareDataExecuting is true.
 * Read-only properties derive the document kind, the first goods item and the print form from Bd
 * or the header. Settable properties hold the second-page print form, the goods per additional
 * page and the DTAR map.
 */
using Fendezo.Muitine.Customs.BD.Goods.D44;
using Fendezo.Muitine.Basic.Classification.Proceduros;
using Fendezo.Muitine.Basic.Classification.Sandoriai;
using Fendezo.Muitine.Basic.Classification.TransportoRusys;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.Messages;
using System;
using System.Linq;

namespace Fendezo.Muitine.Customs.BD.Header
{
    public class BDHeader : BdDocumentGroup
    {
        /// <summary>
        /// A header with no parent runs the same setup through the parented constructor.
        /// </summary>
        public BDHeader() : this(null)
        {
        }

        /// <summary>
        /// Every item and group takes the header as its owner and, through nameof, its property's
        /// name, so renaming a property renames its item too.
        /// </summary>
        public BDHeader(IDocument parent) : base(parent)
        {
            D45 = new D45Group(this);
            AttachmentsList = new BdHeaderList<D44Attachment>(this, nameof(AttachmentsList));
            TaxesSummary = new Taxes.TaxesSummaryList(this);
            // D001 and SimplificationType are reference items with no table type and no key field.
            // D3711Field and D3712Field look up kodas in procedu, D24 in sandor, and D25 and D26
            // both in transpor.
            D001 = new DocumentReferenceItem<string>(null, null, this, nameof(D001));
            D003 = new DocumentItem<bool>(this, nameof(D003));
            Ds4 = new DocumentItem<int>(this, nameof(Ds4));
            D3711Field = new DocumentReferenceItem<string>(typeof(procedu), "kodas", this, nameof(D3711Field));
            D3712Field = new DocumentReferenceItem<string>(typeof(procedu), "kodas", this, nameof(D3712Field));
            SimplificationType = new DocumentReferenceItem<string>(null, null, this, nameof(SimplificationType));
            CCCloudPin = new DocumentItem<string>(this, nameof(CCCloudPin));
            Description = new DocumentItem<string>(this, nameof(Description));
            D24 = new DocumentReferenceItem<string>(typeof(sandor), "kodas", this, nameof(D24));
            D25 = new DocumentReferenceItem<string>(typeof(transpor), "kodas", this, nameof(D25));
            D26 = new DocumentReferenceItem<string>(typeof(transpor), "kodas", this, nameof(D26));
            IsNtks = new DocumentItem<bool>(this, nameof(IsNtks));
            IsMuitSand = new DocumentItem<bool>(this, nameof(IsMuitSand));
            IsBis = new DocumentItem<bool>(this, nameof(IsBis));
            IsBdk = new DocumentItem<bool>(this, nameof(IsBdk));
            // Both arrival dates are DateTime items, while the arrival time is kept apart as text
            // in ExpectedTimeOfArrival.
            ExpectedFullDateOfArrival = new DocumentItem<DateTime>(this, nameof(ExpectedFullDateOfArrival));
            ExpectedDateOfArrival = new DocumentItem<DateTime>(this, nameof(ExpectedDateOfArrival));
            CopyNo = new DocumentItem<int>(this, nameof(CopyNo));
            D04 = new DocumentItem<int>(this, nameof(D04));
            D05 = new DocumentItem<int>(this, nameof(D05));
            D06 = new DocumentItem<int>(this, nameof(D06));
            D10 = new DocumentItem<string>(this, nameof(D10));
            D11 = new DocumentItem<string>(this, nameof(D11));
            D19 = new DocumentItem<string>(this, nameof(D19));
            D12 = new DocumentItem<decimal>(this, nameof(D12));
            ExpectedTimeOfArrival = new DocumentItem<string>(this, nameof(ExpectedTimeOfArrival));
            Pastab = new DocumentItem<string>(this, nameof(Pastab));
            TrnDokNr = new DocumentItem<string>(this, nameof(TrnDokNr));
            D004 = new DocumentItem<bool>(this, nameof(D004));
            IsUsedIE07 = new DocumentItem<bool>(this, nameof(IsUsedIE07));
            D005 = new DocumentItem<bool>(this, nameof(D005));
            IsPeriodic = new DocumentItem<bool>(this, nameof(IsPeriodic));
            D01 = new D01Group(this);
            D02 = new D02(this);
            D03 = new D03Group(this);
            D07 = new D07Group(this);
            D08 = new D08(this);
            D09 = new D09(this);
            D14 = new D14Group(this);
            D15 = new D15Group(this);
            D16 = new D16Group(this);
            D17 = new D17Group(this);
            D18 = new D18Group(this);
            D20 = new D20Group(this);
            D21 = new D21Group(this);
            // D22 and D23 must exist before the handler at the end of the constructor, because it
            // subscribes to D22.D22V at once and writes D23.D23 whenever it fires.
            D22 = new D22Group(this);
            D23 = new D23Group(this);
            D27 = new D27Group(this);
            D28 = new D28Group(this);
            D29 = new D29Group(this);
            D30 = new D30Group(this);
            D48 = new D48Group(this);
            D49 = new D49Group(this);
            D50 = new D50Group(this);
            D51 = new D51Group(this);
            D52 = new D52Group(this);
            D53 = new D53Group(this);
            D54 = new D54Group(this);
            L0 = new L0Group(this);
            NctsMdasData = new NctsMdasData(this);
            // MifRows is created before the two handlers that link it with MifDistributeToGoods,
            // since both use it.
            MifRows = new MIFRowsList(this, nameof(MifRows));
            // Whether the valuation rows are distributed to the goods is kept with the header, as its
            // rows are (the list holds only the rows).
            MifDistributeToGoods = new DocumentItem<bool>(this, nameof(MifDistributeToGoods));
            // Copying goes both ways: the list's change event copies its value into the item, and
            // a change of the item copies its value into the list, so a value loaded into the item
            // also reaches the list.
            MifRows.DistributeToGoodsChangedEvent += (sender, e) => MifDistributeToGoods.Value = MifRows.DistributeToGoods;
            MifDistributeToGoods.ValueChanged += (sender, e) => MifRows.DistributeToGoods = MifDistributeToGoods.Value;
            // Box 23 is the rate of box 22's currency in the currency rates (a rate unlike it is
            // Window23CurrencyRateNotEqualToClassificationRate); a BD read keeps its rate.
            D22.D22V.ValueChanged += (sender, e) =>
            {
                // The rate is written when Bd is null or IsPrepareDataExecuting is false, and left
                // alone only while it is true. When no record matches, or the record is not a
                // valiuta, box 23 gets 0; a currency whose valiuta row has kursaseur 1.08 sets
                // D23.D23 to 1.08.
                if (Bd?.IsPrepareDataExecuting != true)
                    D23.D23.Value = (D22.D22V.GetRecordByKey(D22.D22V.Value) as valiuta)?.kursaseur ?? 0m;
            };
        }

        public DocumentReferenceItem<string> D001 { get; }

        public DocumentItem<bool> D003 { get; }

        public DocumentItem<int> Ds4 { get; }

        public DocumentReferenceItem<string> D3711Field { get; }

        public DocumentReferenceItem<string> D3712Field { get; }

        public DocumentReferenceItem<string> SimplificationType { get; }

        public DocumentItem<string> CCCloudPin { get; }

        public DocumentItem<string> Description { get; }

        public DocumentReferenceItem<string> D24 { get; }

        public DocumentReferenceItem<string> D25 { get; }

        public DocumentReferenceItem<string> D26 { get; }

        public DocumentItem<bool> IsNtks { get; }

        public DocumentItem<bool> IsMuitSand { get; }

        public DocumentItem<bool> IsBis { get; }

        public DocumentItem<bool> IsBdk { get; }

        public DocumentItem<DateTime> ExpectedFullDateOfArrival { get; }

        public DocumentItem<DateTime> ExpectedDateOfArrival { get; }

        public DocumentItem<int> CopyNo { get; }

        public DocumentItem<int> D04 { get; }

        public DocumentItem<int> D05 { get; }

        public DocumentItem<int> D06 { get; }

        public DocumentItem<string> D10 { get; }

        public DocumentItem<string> D11 { get; }

        public DocumentItem<string> D19 { get; }

        public DocumentItem<decimal> D12 { get; }

        public DocumentItem<string> ExpectedTimeOfArrival { get; }

        public DocumentItem<string> Pastab { get; }

        /// <summary>
        /// A new BDHeaderPrint is built over this header on every read, so each read gets a fresh
        /// object.
        /// </summary>
        public BDHeaderPrint Print => new BDHeaderPrint(this);

        public DocumentItem<string> TrnDokNr { get; }

        public DocumentItem<bool> D004 { get; }

        public DocumentItem<bool> D005 { get; }

        public DocumentItem<bool> IsPeriodic { get; }

        public D01Group D01 { get; }

        public D02 D02 { get; }

        public D03Group D03 { get; }

        public D07Group D07 { get; }

        public D08 D08 { get; }

        public D09 D09 { get; }

        public D14Group D14 { get; }

        public D15Group D15 { get; }

        public D16Group D16 { get; }

        public D17Group D17 { get; }

        public D18Group D18 { get; }

        public D20Group D20 { get; }

        public D21Group D21 { get; }

        public D22Group D22 { get; }

        public D23Group D23 { get; }

        public D27Group D27 { get; }

        public D28Group D28 { get; }

        public D29Group D29 { get; }

        public D30Group D30 { get; }

        public D48Group D48 { get; }

        public D49Group D49 { get; }

        public D50Group D50 { get; }

        public D51Group D51 { get; }

        public D52Group D52 { get; }

        public D53Group D53 { get; }

        public D54Group D54 { get; }

        public L0Group L0 { get; }

        public NctsMdasData NctsMdasData { get; }

        public MIFRowsList MifRows { get; }

        public DocumentItem<bool> MifDistributeToGoods { get; }

        public DocumentItem<bool> IsUsedIE07 { get; }

        public bool lExchange { get; set; }

        /// <summary>
        /// The kind of customs document the declaration is.
        /// </summary>
        public CustomsDocumentKind DocumentType => Bd?.BdKind ?? default(CustomsDocumentKind);

        /// <summary>
        /// Null when Bd is null or has no goods; otherwise Bd's first goods item.
        /// </summary>
        public BDGood FirstGood => Bd?.Goods.FirstOrDefault();

        /// <summary>
        /// The print form of the declaration's second page, when it has one.
        /// </summary>
        public string SecondPagePrintFormName { get; set; }

        /// <summary>
        /// Goods on one page of the additional sheets: 3, or 5 or 6 on the forms that hold more.
        /// </summary>
        public int GoodsCountInBisPage { get; set; } = 3;

        /// <summary>
        /// The DTAR record the declaration was made from, when it was made from one.
        /// </summary>
        public Fendezo.Muitine.Dtar.DtarBdMap DtarMap { get; set; }

        /// <summary>
        /// The attachment rows of the whole header, kept in a header list owned by it and named
        /// AttachmentsList.
        /// </summary>
        public BdHeaderList<D44Attachment> AttachmentsList { get; }

        /// <summary>
        /// The declaration's tax totals by type and payment method.
        /// </summary>
        public Taxes.TaxesSummaryList TaxesSummary { get; }

        public D45Group D45 { get; }
    }
}
