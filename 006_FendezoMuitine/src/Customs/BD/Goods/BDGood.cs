using System.Collections.Generic;
using System.Linq;
using Fendezo.Framework.Core.Documents;
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD.Goods.CompensationProducts;
using Fendezo.Muitine.Customs.BD.Goods.vdbis;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Dtar;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class BDGood : DocumentGroup
    {
        public BDGood() : this(null)
        {
        }

        public BDGood(IDocument parent) : base(parent)
        {
            D441Text = new DocumentItem<string>(this, nameof(D441Text));
            D442Text = new DocumentItem<string>(this, nameof(D442Text));
            D443Text = new DocumentItem<string>(this, nameof(D443Text));
            Iskr_Vie = new DocumentItem<string>(this, nameof(Iskr_Vie));
            D31 = new D31Group(this);
            D321 = new DocumentItem<int>(this, nameof(D321));
            D07 = new DocumentItem<string>(this, nameof(D07));
            D33 = new D33Group(this);
            D34 = new D34Group(this);
            D35 = new DocumentItem<decimal>(this, nameof(D35));
            D36 = new DocumentReferenceItem<string>(typeof(Basic.Classification.Preferencijos.prefere), "kodas", this, nameof(D36));
            D37 = new D37Group(this);
            D38 = new DocumentItem<decimal>(this, nameof(D38));
            D39 = new D39Group(this);
            D40 = new D40Group(this);
            D41 = new D41Group(this);
            D42 = new D42Group(this);
            D43 = new DocumentReferenceItem<string>(typeof(Basic.Classification.VertesNustatymoMetodai.vertmet), "kodas", this, nameof(D43));
            D44 = new D44Group(this);
            D45 = new DocumentItem<decimal>(this, nameof(D45));
            D46 = new DocumentItem<decimal>(this, nameof(D46));
            D47 = new D47Group(this);
            D013 = new DocumentReferenceItem<string>(null, null, this, nameof(D013));
            D15A = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D15A));
            D17A = new DocumentReferenceItem<string>(typeof(salys), "kodas", this, nameof(D17A));
            RegionOfDestination = new DocumentReferenceItem<string>(typeof(Basic.Classification.apskritys.apskrit), "kodas", this, nameof(RegionOfDestination));
            Transp_MB = new DocumentReferenceItem<string>(null, null, this, nameof(Transp_MB));
            UNDG = new DocumentReferenceItem<string>(null, null, this, nameof(UNDG));
            Pakr_Vie = new DocumentItem<string>(this, nameof(Pakr_Vie));
            VDWAS = new DocumentItem<bool>(this, nameof(VDWAS));
            NGarVerte = new DocumentItem<decimal>(this, nameof(NGarVerte));
            GoodPADKM = new DocumentItem<int>(this, nameof(GoodPADKM));
            D444Text = new DocumentItem<string>(this, nameof(D444Text));
            Taxes = new TaxesList(this, nameof(Taxes));
            ExternalInformationList = new ExternalInformationList(this, nameof(ExternalInformationList));
            VdbisPart = new VdbisMifGroup(this);
            TemporaryImportedProductsList = new BdTemporaryList<BDTemporaryListItem>(this, "KP7", null, 0);
            ReimportedCompensationProductsList = new BdTemporaryList<BDTemporaryListItem>(this, "KP8", null, 0);
            D15A.ValueChanged += (sender, e) => OnCountryChanged();
            D17A.ValueChanged += (sender, e) => OnCountryChanged();
            D33.D33.ValueChanged += (sender, e) => OnCodeChanged();
        }

        /// <summary>
        /// A good whose code (box 33) is of heading 8703 (motor cars) holds a car record, one of 9301
        /// to 9304 (arms) a weapon record: made when the code is set, dropped when it leaves them. A
        /// weapon record's short name, which its form's save puts in box 31, starts as the good's description.
        /// </summary>
        private void OnCodeChanged()
        {
            var code = D33.D33.KpnCode;
            if (!code.StartsWith("8703"))
                D31.CarRecord = null;
            else if (D31.CarRecord == null)
                D31.CarRecord = new Car(D31);
            if (!new[] { "9301", "9302", "9303", "9304" }.Any(code.StartsWith))
                D31.GunRecord = null;
            else if (D31.GunRecord == null)
            {
                D31.GunRecord = new Gun(D31);
                D31.GunRecord.GoodName.Value = Title;
            }
        }

        public override BDDocument Bd => Document as BDDocument;

        public new BDDocument Document => base.Document as BDDocument;

        public bool HasTaxesPart { get; set; }

        public bool IsDtarAttached { get; set; }

        public DocumentItem<string> D441Text { get; }

        public DocumentItem<string> D442Text { get; }

        public DocumentItem<string> D443Text { get; }

        public DocumentItem<string> Iskr_Vie { get; }

        public D31Group D31 { get; }

        public DocumentItem<int> D321 { get; }

        /// <summary>
        /// The goods' description (box 31).
        /// </summary>
        public string Title => string.Join(" ", new[] { D31.D312.D312P1.Value, D31.D312.D312P2.Value, D31.D312.D312P3.Value }.Where(text => !string.IsNullOrEmpty(text)));

        /// <summary>
        /// Number (D07) of the declaration the goods item belongs to.
        /// </summary>
        public DocumentItem<string> D07 { get; }

        public D33Group D33 { get; }

        public D34Group D34 { get; }

        public DocumentItem<decimal> D35 { get; }

        public DocumentReferenceItem<string> D36 { get; }

        public D37Group D37 { get; }

        public DocumentItem<decimal> D38 { get; }

        public D39Group D39 { get; }

        public D40Group D40 { get; }

        public D41Group D41 { get; }

        public D42Group D42 { get; }

        public DocumentReferenceItem<string> D43 { get; }

        public D44Group D44 { get; }

        public DocumentItem<decimal> D45 { get; }

        public DocumentItem<decimal> D46 { get; }

        public D47Group D47 { get; }

        public DocumentReferenceItem<string> D013 { get; }

        public DocumentReferenceItem<string> D15A { get; }

        public DocumentReferenceItem<string> D17A { get; }

        public DocumentReferenceItem<string> RegionOfDestination { get; }

        public DocumentReferenceItem<string> Transp_MB { get; }

        public DocumentReferenceItem<string> UNDG { get; }

        public DocumentItem<string> Pakr_Vie { get; }

        public DocumentItem<bool> VDWAS { get; }

        public DocumentItem<decimal> NGarVerte { get; }

        public DocumentItem<int> GoodPADKM { get; }

        public DocumentItem<string> D444Text { get; }

        public TaxesList Taxes { get; }

        public BDGoodPrint Print => new BDGoodPrint(this);

        public ExternalInformationList ExternalInformationList { get; }

        public VdbisMifGroup VdbisPart { get; }

        /// <summary>
        /// The temporarily imported products of the item (taxes table KP7).
        /// </summary>
        public BdTemporaryList<BDTemporaryListItem> TemporaryImportedProductsList { get; }

        /// <summary>
        /// The compensating products of the item (taxes table KP8).
        /// </summary>
        public BdTemporaryList<BDTemporaryListItem> ReimportedCompensationProductsList { get; }

        public string Guid { get; set; }

        public IDocumentItem OneTimeFocusDocumentItem { get; set; }

        public BisDocument BisPage { get; set; }

        public Dictionary<string, D44Article> D44Articles { get; set; } = new Dictionary<string, D44Article>();

        public CompensationProduct CompensationProductHeader { get; set; }

        /// <summary>
        /// The DTAR register line this item is tied to, or null.
        /// </summary>
        public DtarBdMap DtarMap { get; set; }

        /// <summary>
        /// The item is valued by the transaction value method.
        /// </summary>
        public bool IsTransactionValueMethod { get; set; }

        /// <summary>
        /// Opens the item's additional data form.
        /// </summary>
        public void BdAdditionalDataEdit()
        {
            Bd?.ShowAdditionalGoodDataForm(this, new DataSourceEventArgs(this));
        }

        /// <summary>
        /// Opens the item's box 44 additional information form.
        /// </summary>
        public void D44AdditionalDataEdit()
        {
            Bd?.ShowD44AdditionalGoodDataForm(this, new DataSourceEventArgs(this));
        }

        /// <summary>
        /// Opens the item's attachments list.
        /// </summary>
        public void D44AttachmentsEdit()
        {
            Bd?.ShowGoodAttachmentsForm(this, new DataSourceEventArgs(this));
        }

        /// <summary>
        /// Calculates the item's taxes and puts the rows found in place of the item's taxes rows.
        /// </summary>
        public void CalculateTaxes()
        {
            using (var calculator = new TaxesCalculator(this, TaxesCalculatorMode.Normal))
            {
                calculator.Run();
                if (calculator.ResultData == null)
                    return;
                var rows = calculator.ResultData.ToList();
                Taxes.Clear();
                Taxes.AddRange(rows);
            }
            Taxes.CalculateTotals();
        }

        /// <summary>
        /// A change of the item's country of dispatch (D15A) or destination (D17A) is told to the
        /// declaration's goods list.
        /// </summary>
        private void OnCountryChanged()
        {
            Bd?.Goods.OnGoodCountryChanged(this);
        }

        /// <summary>
        /// Fills ExternalInformationList before the document's lists are shown together; where
        /// the entries come from is not in the repository, so the list stays as it is.
        /// </summary>
        public void InsertIntoExternalInformationList()
        {
        }
    }
}
