/*
 * Runs the editing screen for one goods item (BDGood) of a BDDocument. It builds the item's bound
 * controls, wires their key, focus and value-change events to document logic, and re-applies
 * visibility, widths and edit modes after changes. InitializeControls mostly stores Lazy
 * factories, so each control is built and hooked the first time its public property or Value is
 * read; handlers on the data source's own members are attached at once. A value change typically
 * goes to BD.GoodFunctionRun with AfterValueChanged and then to OnDocumentStateChanged. Dialog
 * buttons open modal list forms through UiSystem.ShowDialog, then revalidate the edited part, move
 * focus and raise a state change.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.MatavimoVienetai;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.BisImportFromTxt;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.Bis;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Customs.Bd.BdTemporaryListForm;
using Fendezo.Muitine.Customs.Bd.MIF;
using Fendezo.Muitine.Customs.Bd.Taxes;
using Fendezo.Muitine.Dtar;
using Lang = Fendezo.Klevas.Lang;

namespace Fendezo.Muitine.Customs.Bd.Bis
{
    /// <summary>
    /// The BDGood type argument makes dataSource/DataSource the goods item being edited. The bd and
    /// isBis fields are filled by the constructors. The Lazy fields hold the screen's controls, and
    /// the remaining fields hold summary state and guards that several handlers share.
    /// </summary>
    public class BdBisGoodUiModelController : MuitineDocumentUiModelController<BDGood>
    {
        /// <summary>
        /// ImportGoodsFromTextFile compares the result of UiSystem.ShowDialog with this value; any
        /// other result ends the import before the reload.
        /// </summary>
        private const int DialogResultOk = 1;

        /// <summary>
        /// True when the controller was set up for an item other than the first. The second
        /// constructor derives it from D321 &gt; 1, and the first takes it from its caller.
        /// </summary>
        bool isBis;
        /// <summary>
        /// Document owning the edited good, captured in the constructor. IsReadOnly consults it,
        /// while the BD property reads through dataSource instead.
        /// </summary>
        BDDocument bd;

        /* ----- Controls ----- */

        Lazy<IUiBindableControl> d311vs;
        /// <summary>
        /// Every control field below is assigned a Lazy in InitializeControls. Reading Value runs
        /// the factory once and caches the result, and several factories check that result for null
        /// before configuring it.
        /// </summary>
        Lazy<IUiBindableControl> d311r;
        Lazy<IUiBindableControl> d311vs2;
        Lazy<IUiBindableControl> d311r2;
        Lazy<IUiBindableControl> d311ra;
        Lazy<IUiBindableControl> d311vt;
        Lazy<IUiBindableControl> d311kn;
        Lazy<IUiBindableControl> d312p1;
        Lazy<IUiBindableControl> d312p2;
        Lazy<IUiBindableControl> d312p1Eil3;
        Lazy<IUiBindableControl> d312p2Eil3;
        Lazy<IUiBindableControl> d312p3Eil3;
        Lazy<IUiBindableControl> d313vp;
        Lazy<IUiBindableControl> d313k;
        Lazy<IUiBindableControl> d313MatVnt;
        Lazy<IUiBindableControl> d313vkp;
        Lazy<IUiControl> importButton;
        Lazy<IUiBindableControl> d321;
        Lazy<IUiControl> d311sar;
        Lazy<IUiControl> dmEgzSar;
        Lazy<IUiControl> d312sar;

        Lazy<IUiBindableControl> d34A;
        Lazy<IUiBindableControl> d34B;

        Lazy<IUiBindableControl> d33;
        Lazy<IUiControl> d33sCaption;
        Lazy<IUiBindableControl> d33s;
        Lazy<IUiControl> d33Link;
        Lazy<IUiBindableControl> d332;
        Lazy<IUiControl> d332Link;
        Lazy<IUiBindableControl> d333;
        Lazy<IUiControl> litarLink;
        Lazy<IUiControl> taricLink;
        Lazy<IUiControl> d333Link;
        Lazy<IUiBindableControl> d334;
        Lazy<IUiControl> d334Link;
        Lazy<IUiBindableControl> d335;

        Lazy<IUiBindableControl> d35;
        Lazy<IUiBindableControl> d36;
        Lazy<IUiBindableControl> d3711;
        Lazy<IUiBindableControl> d3712;
        Lazy<IUiBindableControl> d372;
        Lazy<IUiControl> d372Container;
        Lazy<IUiControl> nationalMarkCaptionBox;
        Lazy<IUiControl> firstCommunityMarkCaptionBox;
        Lazy<IUiControl> secondCommunityMarkCaptionBox;
        Lazy<IUiBindableControl> nationalMarkPicker;
        Lazy<IUiBindableControl> firstCommunityMarkPicker;
        Lazy<IUiBindableControl> secondCommunityMarkPicker;

        Lazy<IUiBindableControl> d38;
        Lazy<IUiBindableControl> d39;
        Lazy<IUiBindableControl> d40T;
        Lazy<IUiBindableControl> d40P;
        Lazy<IUiBindableControl> d40N;
        Lazy<IUiBindableControl> d40NPicker;
        Lazy<IUiBindableControl> d40DDate;
        Lazy<IUiBindableControl> d40Prknr;
        Lazy<IUiBindableControl> d40Prknrs;
        Lazy<IUiControl> d40SAR;

        Lazy<IUiBindableControl> d41MatVnt;
        Lazy<IUiBindableControl> d41VP;
        Lazy<IUiBindableControl> d41K;
        Lazy<IUiControl> unitsListButton;
        Lazy<IUiBindableControl> d42;

        Lazy<IUiBindableControl> d43;

        Lazy<IUiBindableControl> vdWAS;
        Lazy<IUiControl> vdWASButton;
        Lazy<IUiControl> mifButton;
        Lazy<IUiBindableControl> d45;
        Lazy<IUiBindableControl> d46;

        Lazy<IUiControl> d42_PPPText;
        Lazy<IUiBindableControl> d42_PPP;
        Lazy<IUiBindableControl> d441;
        Lazy<IUiBindableControl> d442;
        Lazy<IUiBindableControl> d443;
        Lazy<IUiBindableControl> d444;
        Lazy<IUiBindableControl> d445;

        private Lazy<IUiControl> taxesButton;
        private Lazy<IUiControl> taxesTablesCaption;
        private Lazy<IUiControl> additionalInfoButton;
        private Lazy<IUiControl> documentsListButton;
        private Lazy<IUiControl> mdasInfoList;
        private Lazy<IUiControl> padkmInfoBox;
        private Lazy<IUiControl> dtarEditButton;
        private Lazy<IUiControl> calculateTaxesButton;

        private Lazy<IUiBindableControl> d47S;
        private Lazy<IUiBindableControl> d47S2;
        private Lazy<IUiBindableControl> d47SB;
        private Lazy<IUiControl> taxesListContainer;
        private Lazy<IUiControl> calculateSummaryButton;
        private Lazy<IUiControl> summaryListContainer;

        private Lazy<IUiControl> summaryDisplayContainer;

        private Lazy<IUiControl> attachmentsListButton;

        Lazy<IUiBindableControl> undgPicker;
        Lazy<IUiBindableControl> placeOfLoading;
        Lazy<IUiBindableControl> placeOfUnLoading;
        Lazy<IUiBindableControl> transpMbPicker;
        /// <summary>
        /// Created only when summaryListContainer is first read; it lists the header's TaxesSummary
        /// rows.
        /// </summary>
        private SummaryUiModelListDescriptor summaryDescriptor;
        /// <summary>
        /// Holds the most recent control from GetD311SarControl. ResetBindings rebinds it to the
        /// current good, and it stays null until the D311sar panel is built.
        /// </summary>
        private IUiControl d311SarControl;
        /// <summary>
        /// Holds the most recent control from GetD312SarControl, which the D312sar panel builds on
        /// first read; ResetBindings rebinds it when present.
        /// </summary>
        private IUiControl d312SarControl;
        /// <summary>
        /// Replaced each time GetTaxesControl runs. CalculateTaxesButtonClick refreshes through it,
        /// and ResetBindings rebinds it to dataSource.Taxes when it exists.
        /// </summary>
        private TaxesUiModelListDescriptor taxesDescriptor;

        #region Properties
        /// <summary>
        /// Starts as an empty entity; in the code shown it is changed only through the SummaryList
        /// setter.
        /// </summary>
        private OrmEntity<BDGoodListItem> summaryList = new OrmEntity<BDGoodListItem>();
        decimal summarySum = 0;
        string summaryBud = "";
        /// <summary>
        /// The active good recorded by OnDocumentItemLeave. OnDocumentItemEnter compares against it
        /// by reference to decide whether the main menu must be refreshed.
        /// </summary>
        BDGood lastActiveGood = null;
        /// <summary>
        /// Reentrancy guard for ShowAdditionalForm. While it is true, further focus events return
        /// early instead of opening another car or gun form.
        /// </summary>
        bool isAdditionalWindowOpened = false;
        /// <summary>
        /// Set by GetD40SarControl so that ResetBindings can rebind the origin list control to the
        /// current good.
        /// </summary>
        private IUiControl d40SarControl = null;
        #endregion

        /* ----- Constructors ----- */

        public BdBisGoodUiModelController()
        {

        }

        /// <summary>
        /// First time constructor.
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="bd"></param>
        /// <param name="goodNo"></param>
        /// <param name="isBis"></param>
        public BdBisGoodUiModelController(Factory factory, BDDocument bd, Int32 goodNo = 1, Boolean isBis = false)
                : base(factory, SelectGood(bd, goodNo, isBis))
        {
            // The base constructor has already received SelectGood's choice. That choice can be
            // null when neither the requested number nor its fallback exists, so the document is
            // kept separately here.
            this.bd = bd;
            this.isBis = isBis;
        }


        /// <summary>
        /// Second time constructor
        /// </summary>
        /// <param name="factory"></param>
        /// <param name="good"></param>
        public BdBisGoodUiModelController(Factory factory, BDGood good)
                : base(factory, good)
        {
            this.bd = good.Bd;
            // Any good numbered above 1 counts as an additional item. For example, D321 = 3 gives
            // true and D321 = 1 gives false.
            this.isBis = good.D321 > 1;
        }


        public override bool IsReadOnly
        {
            // A bd that is null or not a MuitineDocumentHead yields true through ?? and so adds no
            // restriction, leaving the base to decide. Only a head whose CanSave is false forces
            // read-only on its own.
            get => !((bd as MuitineDocumentHead)?.CanSave ?? true) || base.IsReadOnly;
        }

        /// <summary>
        /// Static because it runs inside the base constructor call, before this instance exists.
        /// For example, goodNo = 5 on a three-item document falls back to item 2 when isBis is true
        /// and to item 1 otherwise. If the fallback number is also missing, it returns null.
        /// </summary>
        static BDGood SelectGood(BDDocument bd, Int32 goodNo = 1, Boolean isBis = false)
        {
            // If several goods share the number, the first one in Goods order is chosen.
            var dbGood = bd.Goods.FirstOrDefault(item => item.D321 == goodNo);
            if (dbGood == null)
            {
                if (isBis) dbGood = bd.Goods.FirstOrDefault(item => item.D321 == 2);
                else dbGood = bd.Goods.FirstOrDefault(item => item.D321 == 1);
            }
            return dbGood;
        }
        /* ----- BdBisGoodUiModelController Properties ----- */

        public BDDocument BD
        {
            get
            {
                // Reads the document through the current good's Bd rather than the bd field
                // captured in the constructor.
                return dataSource.Bd;
            }
        }

        /// <summary>
        /// Each property forces its Lazy. The first read builds the control and attaches its
        /// handlers, and later reads return the same instance.
        /// </summary>
        public IUiBindableControl D312p1Eil3 { get { return d312p1Eil3.Value; } }
        public IUiBindableControl D312p2Eil3 { get { return d312p2Eil3.Value; } }
        public IUiBindableControl D312p3Eil3 { get { return d312p3Eil3.Value; } }

        public IUiControl DtarEditButton { get => dtarEditButton.Value; }

        public IUiControl LitarLink { get { return litarLink.Value; } }

        public IUiControl TaricLink { get { return taricLink.Value; } }

        public IUiBindableControl D311vs { get { return d311vs.Value; } }
        public IUiBindableControl D311r { get { return d311r.Value; } }
        public IUiBindableControl D311vs2 { get { return d311vs2.Value; } }
        public IUiBindableControl D311r2 { get { return d311r2.Value; } }
        public IUiBindableControl D311ra { get { return d311ra.Value; } }
        public IUiBindableControl D311vt { get { return d311vt.Value; } }
        public IUiBindableControl D311kn { get { return d311kn.Value; } }
        public IUiBindableControl D312p1 { get { return d312p1.Value; } }
        public IUiBindableControl D312p2 { get { return d312p2.Value; } }
        public IUiBindableControl D313vp { get { return d313vp.Value; } }
        public IUiBindableControl D313k { get { return d313k.Value; } }
        public IUiBindableControl D313MatVnt { get { return d313MatVnt.Value; } }
        public IUiBindableControl D313vkp { get { return d313vkp.Value; } }
        public IUiControl ImportButton { get { return importButton.Value; } }

        public IUiControl CalculateSummaryButton { get { return calculateSummaryButton.Value; } }

        public IUiBindableControl D321 { get { return d321.Value; } }
        public IUiControl D311sar { get { return d311sar.Value; } }
        public IUiControl DmEgzSar { get { return dmEgzSar.Value; } }
        public IUiControl D312sar { get { return d312sar.Value; } }

        public IUiBindableControl D33 { get { return d33.Value; } }
        public IUiControl D33sCaption { get { return d33sCaption.Value; } }
        public IUiBindableControl D33s { get { return d33s.Value; } }
        public IUiControl D33Link { get { return d33Link.Value; } }
        public IUiBindableControl D332 { get { return d332.Value; } }
        public IUiControl D332Link { get { return d332Link.Value; } }
        public IUiBindableControl D333 { get { return d333.Value; } }
        public IUiControl D333Link { get { return d333Link.Value; } }
        public IUiBindableControl D334 { get { return d334.Value; } }
        public IUiControl D334Link { get { return d334Link.Value; } }
        public IUiBindableControl D335 { get { return d335.Value; } }

        public IUiBindableControl D34A { get { return d34A.Value; } }
        public IUiBindableControl D34B { get { return d34B.Value; } }
        public IUiBindableControl D35 { get { return d35.Value; } }

        public IUiBindableControl D36 { get { return d36.Value; } }
        public IUiBindableControl D3711 { get { return d3711.Value; } }
        public IUiBindableControl D3712 { get { return d3712.Value; } }
        public IUiBindableControl D372 { get { return d372.Value; } }
        public IUiControl D372Container { get { return d372Container.Value; } }

        public IUiBindableControl D38 { get { return d38.Value; } }
        public IUiBindableControl D39 { get { return d39.Value; } }
        public IUiBindableControl D40T { get { return d40T.Value; } }
        public IUiBindableControl D40P { get { return d40P.Value; } }
        public IUiBindableControl D40N { get { return d40N.Value; } }
        public IUiBindableControl D40NPicker { get { return d40NPicker.Value; } }
        public IUiBindableControl D40DDate { get { return d40DDate.Value; } }
        public IUiBindableControl D40PRKNR { get { return d40Prknr.Value; } }
        public IUiBindableControl D40PRKNRS { get { return d40Prknrs.Value; } }
        public IUiControl D40SAR { get { return d40SAR.Value; } }

        public IUiBindableControl D41MatVnt { get { return d41MatVnt.Value; } }
        public IUiBindableControl D41VP { get { return d41VP.Value; } }
        public IUiBindableControl D41K { get { return d41K.Value; } }
        public IUiControl UnitsListButton { get { return unitsListButton.Value; } }

        public IUiBindableControl D42 { get { return d42.Value; } }

        public IUiBindableControl D43 { get { return d43.Value; } }

        public IUiBindableControl VDWAS { get { return vdWAS.Value; } }
        public IUiControl VDWASButton { get { return vdWASButton.Value; } }
        public IUiControl MIFButton { get { return mifButton.Value; } }
        public IUiBindableControl D45 { get { return d45.Value; } }
        public IUiBindableControl D46 { get { return d46.Value; } }

        public IUiBindableControl D42_PPP { get { return d42_PPP.Value; } }
        public IUiControl D42_PPPText { get { return d42_PPPText.Value; } }
        public IUiBindableControl D441 { get { return d441.Value; } }
        public IUiBindableControl D442 { get { return d442.Value; } }
        public IUiBindableControl D443 { get { return d443.Value; } }
        public IUiBindableControl D444 { get { return d444.Value; } }
        public IUiBindableControl D445 { get { return d445.Value; } }

        public IUiControl TaxesButton { get => taxesButton.Value; }

        public IUiControl TaxesTablesCaption { get => taxesTablesCaption.Value; }

        public IUiControl AdditionalInfoButton { get { return additionalInfoButton.Value; } }

        public IUiControl DocumentsListButton { get { return documentsListButton.Value; } }

        public IUiControl MDASInfoList { get { return mdasInfoList.Value; } }

        public IUiControl PADKMInfoBox { get => padkmInfoBox.Value; }

        public IUiControl CalculateTaxesButton { get { return calculateTaxesButton.Value; } }

        public IUiBindableControl D47S { get { return d47S.Value; } }
        public IUiBindableControl D47S2 { get { return d47S2.Value; } }
        public IUiBindableControl D47SB { get { return d47SB.Value; } }
        public IUiControl TaxesListContainer { get { return taxesListContainer.Value; } }
        public IUiControl SummaryListContainer { get { return summaryListContainer.Value; } }

        public IUiBindableControl UndgPicker { get { return undgPicker.Value; } }
        public IUiBindableControl PlaceOfLoading { get { return placeOfLoading.Value; } }
        public IUiBindableControl PlaceOfUnLoading { get { return placeOfUnLoading.Value; } }
        public IUiBindableControl TranspMbPicker { get { return transpMbPicker.Value; } }

        /// <summary>
        /// Public state for summary views; nothing in this class computes these three values, they
        /// are only stored and returned.
        /// </summary>
        public OrmEntity<BDGoodListItem> SummaryList
        {
            get
            {
                return summaryList;
            }
            set
            {
                summaryList = value;
            }
        }
        public Decimal SummarySum
        {
            get
            {
                return summarySum;
            }
            set
            {
                summarySum = value;
            }
        }
        public String SummaryBud
        {
            get
            {
                return summaryBud;
            }
            set
            {
                summaryBud = value;
            }
        }

        /// <summary>
        /// Forces the lazy Bis17UiModelDecriptor panel; UpdateScreenElements only toggles it after
        /// it has been created.
        /// </summary>
        public IUiControl SummaryDisplayContainer { get { return summaryDisplayContainer.Value; } }
        /// <summary>
        /// Recomputes the header-level tax totals for the whole document and then pushes the new
        /// values into the D47S and D47S2 boxes. Reading .Value here builds those boxes if they do
        /// not exist yet.
        /// </summary>
        private void CalculateSummary()
        {
            dataSource.Bd.Header.TaxesSummary.CalculateTotals();
            d47S.Value.UpdateBinding();
            d47S2.Value.UpdateBinding();
        }

        public IUiControl AttachmentsListButton { get => attachmentsListButton.Value; }

        /* ----- Control Initialization ----- */

        /// <summary>
        /// Instantiate controls for the view.
        /// </summary>
        protected override void InitializeControls()
        {
            // The base controls are created first. After that, most assignments below store
            // factories, but the handlers on D311SAR, D335, D37.D372, MifRows and D40P attach
            // immediately.
            base.InitializeControls();

            // The text-file import button is visible only on the first good; ResetBinding and
            // UpdateScreenElements apply the same D321 == 1 rule again later.
            importButton = new Lazy<IUiControl>(() =>
            {
                var imp = GetButton(Lang.GetString("FromTxt"), () => ImportGoodsFromTextFile(), new Size(33, 18), 6, null);
                if (imp != null) imp.Visible = dataSource.D321 == 1;
                return imp;
            });
            calculateSummaryButton = new Lazy<IUiControl>(() =>
            {
                // TabStop false takes the summary button out of the keyboard tab sequence; it is
                // reached by mouse only.
                var calcSum = GetButton(Lang.GetString("CalculateSummary"), () => CalculateSummary(), new Size(57, 47), 6, null);
                calcSum.TabStop = false;
                return calcSum;
            });
            // Each lambda selects the good's field that the control binds to. When that field
            // reaches the GetBindableControl override below as an IDocumentItem, value changes
            // also run GoodFunctionRun and raise a state change.
            d311vs = new Lazy<IUiBindableControl>(() => GetDocumentIntegerTextBox(null, 0, 0, src => (src as BDGood).D31.D311.D311VS));
            d311r = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 0, null, src => (src as BDGood).D31.D311.D311R));
            d311vs2 = new Lazy<IUiBindableControl>(() => GetDocumentIntegerTextBox(null, 0, 0, src => (src as BDGood).D31.D311.D311VS2));
            d311r2 = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 0, null, src => (src as BDGood).D31.D311.D311R2));
            d311ra = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D31.D311.D311RA));
            d311vt = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D31.D311.D311VT));
            d311kn = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D31.D311.D311KN));
            d312p1 = new Lazy<IUiBindableControl>(() =>
            {
                // The first description line is shown at font size 10. Focusing it calls
                // ShowAdditionalForm, which opens a car or gun form only when the good has such a
                // record.
                var p1 = GetDocumentDisplayLengthTextBox(null, 0, 0, src => (src as BDGood).D31.D312.D312P1);
                if (p1 != null)
                {
                    p1.Font = new Font(p1.Font.FontFamily, 10f);
                    p1.GotFocus += ShowAdditionalForm;
                }
                return p1;

            });
            d312p2 = new Lazy<IUiBindableControl>(() =>
            {
                var p2 = GetDocumentDisplayLengthTextBox(null, 0, 0, src => (src as BDGood).D31.D312.D312P2);
                if (p2 != null)
                {
                    p2.Font = new Font(p2.Font.FontFamily, 10f);
                    p2.GotFocus += ShowAdditionalForm;
                }
                return p2;
            });
            d312p1Eil3 = new Lazy<IUiBindableControl>(() =>
            {
                // A second, three-line set of boxes over D312P1, D312P2 and D312P3 at font size 8.
                // Each box also opens the additional form on focus and, on Enter, takes leftover
                // text from the line above through UpdateOriginalText.
                var p1 = GetDocumentDisplayLengthTextBox(null, 8, 0, src => (src as BDGood).D31.D312.D312P1);
                if (p1 != null)
                {
                    p1.Font = new Font(p1.Font.FontFamily, 8f);
                    p1.GotFocus += ShowAdditionalForm;
                    // The first line has no line above it, so UpdateOriginalText only clears its
                    // OriginalText.
                    p1.Enter += (sender, e) => UpdateOriginalText(sender as IUiBindableTextBox, null);
                    SetupControl(p1.BindingObject as IDocumentItem, p1);
                }
                return p1;
            });
            d312p2Eil3 = new Lazy<IUiBindableControl>(() =>
            {
                var p2 = GetDocumentDisplayLengthTextBox(null, 8, 0, src => (src as BDGood).D31.D312.D312P2);
                if (p2 != null)
                {
                    p2.Font = new Font(p2.Font.FontFamily, 8f);
                    p2.GotFocus += ShowAdditionalForm;
                    p2.Enter += (sender, e) => UpdateOriginalText(sender as IUiBindableTextBox, D312p1Eil3 as IUiBindableTextBox);
                    SetupControl(p2.BindingObject as IDocumentItem, p2);
                }
                return p2;
            });
            d312p3Eil3 = new Lazy<IUiBindableControl>(() =>
            {
                var p3 = GetDocumentDisplayLengthTextBox(null, 8, 0, src => (src as BDGood).D31.D312.D312P3);
                if (p3 != null)
                {
                    p3.Font = new Font(p3.Font.FontFamily, 8f);
                    p3.GotFocus += ShowAdditionalForm;
                    p3.Enter += (sender, e) => UpdateOriginalText(sender as IUiBindableTextBox, D312p2Eil3 as IUiBindableTextBox);
                    SetupControl(p3.BindingObject as IDocumentItem, p3);
                }
                return p3;
            });
            d313vp = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D31.D313.D313VP));
            d313k = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(null, 0, 0, src => (src as BDGood).D31.D313.D313K));

            // Shared key handler for the unit pickers D313MatVnt and D41MatVnt. It acts once at
            // least 3 characters are typed and the key is not Delete. It queries matvien rows,
            // matching pavfu and pavad with the text as given and kodas with the text followed by
            // %. Only the number of matches matters.
            Action<object, EventArgs> keyUp = (sender, e) =>
            {
                var control = sender as IUiControl;
                if (control.Text.Length >= 3 && !(e as KeyPressedEventArgs).KeyPressedChar.Equals("Delete"))
                {
                    var units = new OrmEntityRow().GetList<matvien>(MuitineApplication.Environment, new Expression().Like("pavfu", control.Text).Or().Like("kodas", control.Text + "%").Or().Like("pavad", control.Text)).ToList();
                    // Focus moves on for 3 characters with at most one match, or for exactly 4
                    // characters. Example: 'kgm' with one match advances, 'kgm' with two matches
                    // stays, 'abcd' advances whatever it matches, and 5 or more characters query
                    // but never advance.
                    if ((units.Count <= 1 && control.Text.Length == 3) || control.Text.Length == 4)
                        control.SelectNext();
                }
            };

            d313MatVnt = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, keyUp, 0, 0, null, src => (src as BDGood).D31.D313.D313MatVnt));
            d313vkp = new Lazy<IUiBindableControl>(() =>
            {
                // This read-only view sits outside the tab order, and UpdateScreenElements hides
                // it on every refresh.
                var vkp = GetDocumentViewTextBox(null, 0, 0, false, src => (src as BDGood).D31.D313.D313VKP);
                vkp.TabStop = false;
                vkp.ReadOnly = true;
                return vkp;
            });
            d321 = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D321));
            d311sar = new Lazy<IUiControl>(() =>
            {
                // A fixed 49x19 panel wraps the container-list control. The panel itself is kept,
                // so ResetBinding can replace the control inside it at index 0.
                var imp311 = Factory.UserInterface.Containers.Panel;
                imp311.Size = new System.Drawing.Size(49, (Int32)(19));
                imp311.AutoSize = false;
                imp311.AddControl(GetD311SarControl());
                return imp311;
            });
            // Attached immediately, so it works even before the panel exists. Turning D311SAR off
            // calls UpdateTitle(false), which validates D311SAR on its own and raises a state
            // change.
            DataSource.D31.D311SAR.ValueChangedBeforeValidation += (sender, e) =>
            {
                if (!DataSource.D31.D311SAR.Value)
                    UpdateTitle(false);
            };
            // Opens the DmEgzList dialog. UpdateScreenElements shows the button only for EK
            // headers whose D005 is false.
            dmEgzSar = new Lazy<IUiControl>(() => GetButton(Lang.GetString("DMEgzSarButtonText"), () => DMEgzSarAction(), new Size(56, 15)));
            d312sar = new Lazy<IUiControl>(() =>
            {
                var imp312 = Factory.UserInterface.Containers.Panel;
                imp312.Size = new System.Drawing.Size(49, (Int32)(19));
                imp312.AutoSize = false;
                imp312.AddControl(GetD312SarControl());
                return imp312;
            });
            d33 = new Lazy<IUiBindableControl>(() =>
            {
                // The 9999.99.99 mask is applied to the D33 field, and IsGoodCodeMask is set on
                // the formatted box.
                var control = GetDocumentFormattedTextBox(null, "9999.99.99", false, 0, 0, src => (src as BDGood).D33.D33) as IUiBindableFormattedTextBox;
                control.IsGoodCodeMask = true;
                // EditableIntervalStart is decided once, when the Lazy first runs. Attaching DTAR
                // data later does not change it here.
                if (control != null)
                    if (this.DataSource.IsDtarAttached)
                        control.EditableIntervalStart = 8;
                    else
                        control.EditableIntervalStart = -1;
                // F3 handling on D33: the typed text is written into D33 while its
                // IsValidationMode is false, and the finally block restores the previous mode even
                // if WriteBinding throws. Only after that is the picker opened.
                control.KeyPressed += (sender, e) =>
                {
                    var KeyPressedArgs = e as KeyPressedEventArgs;
                    if (KeyPressedArgs.KeyPressedChar == "F3" && !KeyPressedArgs.Control)
                    {
                        var oldIsValidationMode = dataSource.D33.D33.IsValidationMode;
                        try
                        {
                            dataSource.D33.D33.IsValidationMode = false;
                            control.WriteBinding();
                        }
                        finally
                        {
                            dataSource.D33.D33.IsValidationMode = oldIsValidationMode;
                        }
                        // Control is false on this branch, so the choice depends only on _prb_flg:
                        // 1 gives KpnOnly and any other value gives Taric.
                        KpnPickerType pickerType = KeyPressedArgs.Control || MuitineApplication.Environment.CoreModule._prb_flg.Value != 1 ? KpnPickerType.Taric : KpnPickerType.KpnOnly;
                        ShowKpnForm(sender, pickerType);
                    }
                    else if (KeyPressedArgs.KeyPressedChar == "F3" && KeyPressedArgs.Control)
                    {
                        var oldIsValidationMode = dataSource.D33.D33.IsValidationMode;
                        try
                        {
                            dataSource.D33.D33.IsValidationMode = false;
                            control.WriteBinding();
                        }
                        finally
                        {
                            dataSource.D33.D33.IsValidationMode = oldIsValidationMode;
                        }
                        // Control is true on this branch, so _prb_flg 0 gives Combined and any
                        // other value, for example 1, gives Taric.
                        KpnPickerType pickerType = KeyPressedArgs.Control && MuitineApplication.Environment.CoreModule._prb_flg.Value == 0 ? KpnPickerType.Combined : KpnPickerType.Taric;
                        ShowKpnForm(sender, pickerType);
                    }
                };

                return control;
            });
            d33sCaption = new Lazy<IUiControl>(() =>
            {
                // Import documents get one caption and TR headers another. In every other case no
                // caption control is created and null is returned.
                if (dataSource.Bd.DocumentKind == MuitineDocumentType.Imp)
                    return GetDocumentCaption(Lang.GetString("SpausdinamuZenkluSk"), 6);
                else if ((string)dataSource.Bd.Header.D001 == "TR")
                    return GetDocumentCaption(Lang.GetString("ZenkluSk"), 6);
                else
                    return null;

            });
            d33s = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D33.D33s));
            d33Link = new Lazy<IUiControl>(() =>
            {
                // The link opens the same picker type as plain F3. It starts hidden when
                // read-only, and UpdateScreenElements then re-evaluates it against CanSave and D33
                // editability.
                var imp33Link = GetClassificationLink(() => ShowKpnForm(D33Link, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.KpnOnly : KpnPickerType.Taric));
                imp33Link.Visible = !IsReadOnly;
                return imp33Link;
            });
            d332 = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D33.D332);
                if (control != null)
                    control.KeyUpped += (sender, e) =>
                    {
                        var KeyPressedArgs = e as KeyPressedEventArgs;
                        if (KeyPressedArgs.KeyPressedChar == "F3" && !KeyPressedArgs.Control)
                            ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.KpnOnly : KpnPickerType.Taric);
                        if (KeyPressedArgs.KeyPressedChar == "F3" && KeyPressedArgs.Control)
                            ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.Taric : KpnPickerType.KpnOnly);
                    };

                return control;
            });
            d332Link = new Lazy<IUiControl>(() =>
            {
                var imp332Link = GetClassificationLink(() => ShowKpnForm(D332Link, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.KpnOnly : KpnPickerType.Taric));
                // Visible only when editable and D332 itself is editable; UpdateScreenElements
                // later uses CanSave in place of IsReadOnly.
                imp332Link.Visible = !IsReadOnly && dataSource.D33.D332.IsEditable;
                return imp332Link;
            });
            litarLink = new Lazy<IUiControl>(() =>
            {
                // Opens the document's TARIC form filtered on D333 with the search text 'LITAR'.
                // The link is skipped when tabbing and is shown only while D33 is editable.
                var litLink = GetLink(Lang.GetString("LITAR"), () =>
                {
                    // The document is reached through IDocumentGroup.Document rather than
                    // dataSource.Bd.
                    var bd = (dataSource as IDocumentGroup).Document as BDDocument;
                    DataSourceEventArgs args = new DataSourceEventArgs(dataSource, new Rectangle())
                    {
                        DefaultFilter = nameof(D333),
                        SearchText = "LITAR"
                    };
                    bd.ShowTaricForm(args);
                }, 6f);
                litLink.Visible = !IsReadOnly && dataSource.D33.D33.IsEditable;
                litLink.TabStop = false;
                return litLink;
            });
            taricLink = new Lazy<IUiControl>(() =>
            {
                // Same call as the LITAR link except that the search text is 'TARIC'.
                var taicLink = GetLink(Lang.GetString("TARIC"), () =>
                {
                    var bd = (dataSource as IDocumentGroup).Document as BDDocument;
                    DataSourceEventArgs args = new DataSourceEventArgs(dataSource, new Rectangle())
                    {
                        DefaultFilter = nameof(D333),
                        SearchText = "TARIC"
                    };
                    bd.ShowTaricForm(args);
                }, 6f);
                taicLink.Visible = !IsReadOnly && dataSource.D33.D33.IsEditable;
                taicLink.TabStop = false;
                return taicLink;
            });
            d333 = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentUpperCaseTextBox(null, 0, 0, src => (src as BDGood).D33.D333);

                return control;
            });
            d333Link = new Lazy<IUiControl>(() =>
            {
                // Makes the same ShowTaricForm call as litarLink (filter D333, text 'LITAR'), but
                // its visibility follows D333's editability instead of D33's.
                var imp333Link = GetClassificationLink(() =>
                {
                    var bd = (dataSource as IDocumentGroup).Document as BDDocument;
                    DataSourceEventArgs args = new DataSourceEventArgs(dataSource, new Rectangle())
                    {
                        DefaultFilter = nameof(D333),
                        SearchText = "LITAR"
                    };
                    bd.ShowTaricForm(args);
                });
                imp333Link.Visible = !IsReadOnly && dataSource.D33.D333.IsEditable;

                return imp333Link;
            });
            d334 = new Lazy<IUiBindableControl>(() => GetDocumentUpperCaseTextBox(null, 0, 0, src => (src as BDGood).D33.D334));
            d334Link = new Lazy<IUiControl>(() =>
            {
                // Same as the D333 link, but the default filter is D334.
                var imp334Link = GetClassificationLink(() =>
                {
                    var bd = (dataSource as IDocumentGroup).Document as BDDocument;
                    DataSourceEventArgs args = new DataSourceEventArgs(dataSource, new Rectangle())
                    {
                        DefaultFilter = nameof(D334),
                        SearchText = "LITAR"
                    };
                    bd.ShowTaricForm(args);
                });
                imp334Link.Visible = !IsReadOnly && dataSource.D33.D334.IsEditable;

                return imp334Link;
            });
            d335 = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 0, null, src => (src as BDGood).D33.D335));
            // Every value change on D335 validates it at once, and its information messages
            // refresh the D335 control in Validating mode. Reading D335 there builds the control
            // if it was not yet created.
            dataSource.D33.D335.ValueChanged += (sender, e) =>
            {
                dataSource.D33.D335.Validate();
            };
            dataSource.D33.D335.ShowInformationMessage += (sender, e) => UpdateBindableControl(UpdateBindableControlMode.Validating, D335, sender);

            d34A = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 0, null, src => (src as BDGood).D34.D34A));
            d34B = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 0, null, src => (src as BDGood).D34.D34B));

            d35 = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(null, 0, 0, src => (src as BDGood).D35));
            // Passes a callback that reads D36.IsEditable each time it is called, so the editable
            // state is evaluated at use rather than fixed at creation.
            d36 = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 10, 100, () => dataSource.D36.IsEditable, src => (src as BDGood).D36));
            d3711 = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(null, 0, 0, false, src => (src as BDGood).D37.D3711));
            d3712 = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(null, 0, 0, false, src => (src as BDGood).D37.D3712));
            d372 = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D37.D372Summary));
            nationalMarkCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("NationalProcedureMark"), 7, 150));
            firstCommunityMarkCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("CommunityMark1"), 7, 150));
            secondCommunityMarkCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("CommunityMark2"), 7, 150));

            // Pressing Escape in any of the three mark pickers moves focus to D38.
            Action<object, EventArgs> escFromPickerEvent = (sender, e) =>
            {
                if ((e as KeyPressedEventArgs).KeyPressedChar == "Escape")
                    D38.Focus();
            };

            nationalMarkPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, escFromPickerEvent, 0, 50, null, src => (src as BDGood).D37.D372));
            // Hooked before validation, so the taxes table button's text and visibility follow
            // D37.D372 straight away.
            dataSource.D37.D372.ValueChangedBeforeValidation += NationalProcedureValueChanged;
            firstCommunityMarkPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, escFromPickerEvent, 0, 50, null, src => (src as BDGood).D37.D3722));
            secondCommunityMarkPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, escFromPickerEvent, 0, 50, null, src => (src as BDGood).D37.D3723));
            // A 210x65 focus container. The captions sit at x 0 and y 4, 24 and 45, and the
            // pickers at x 150 and y 0, 21 and 40. d372 is added as a plain control, while each
            // caption and its picker are added as focus controls in caption-then-picker order.
            d372Container = new Lazy<IUiControl>(() =>
            {
                var panel = Factory.UserInterface.Containers.FocusContainer;
                panel.HeightOfEditMode = 65;
                panel.WidthOfEditMode = 210;
                panel.AutoSize = false;
                panel.BackColor = System.Drawing.Color.White;
                nationalMarkCaptionBox.Value.AutoSize = false;
                firstCommunityMarkCaptionBox.Value.AutoSize = false;
                secondCommunityMarkCaptionBox.Value.AutoSize = false;
                nationalMarkCaptionBox.Value.Width = 150;
                firstCommunityMarkCaptionBox.Value.Width = 150;
                secondCommunityMarkCaptionBox.Value.Width = 150;
                nationalMarkCaptionBox.Value.Height = 17;
                firstCommunityMarkCaptionBox.Value.Height = 17;
                secondCommunityMarkCaptionBox.Value.Height = 17;
                nationalMarkCaptionBox.Value.BackColor = Color.White;
                firstCommunityMarkCaptionBox.Value.BackColor = Color.White;
                secondCommunityMarkCaptionBox.Value.BackColor = Color.White;
                nationalMarkCaptionBox.Value.Location = new System.Drawing.Point(0, 4);
                firstCommunityMarkCaptionBox.Value.Location = new System.Drawing.Point(0, 24);
                secondCommunityMarkCaptionBox.Value.Location = new System.Drawing.Point(0, 45);

                // The ?. applies only to the Lazy field; .Value still runs the picker factory,
                // whose result may be null.
                if (nationalMarkPicker?.Value != null)
                    nationalMarkPicker.Value.Location = new System.Drawing.Point(150, 0);
                if (firstCommunityMarkPicker?.Value != null)
                    firstCommunityMarkPicker.Value.Location = new System.Drawing.Point(150, 21);
                if (secondCommunityMarkPicker?.Value != null)
                    secondCommunityMarkPicker.Value.Location = new System.Drawing.Point(150, 40);

                panel.AddControl(d372.Value);

                panel.AddFocusControl(nationalMarkCaptionBox.Value);
                if (nationalMarkPicker?.Value != null)
                    panel.AddFocusControl(nationalMarkPicker.Value);

                panel.AddFocusControl(firstCommunityMarkCaptionBox.Value);
                if (firstCommunityMarkPicker?.Value != null)
                    panel.AddFocusControl(firstCommunityMarkPicker.Value);

                panel.AddFocusControl(secondCommunityMarkCaptionBox.Value);
                if (secondCommunityMarkPicker?.Value != null)
                    panel.AddFocusControl(secondCommunityMarkPicker.Value);

                return panel;
            });
            d38 = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(null, 0, 0, src => (src as BDGood).D38));
            d39 = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D39.D39));
            d40T = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 0, null, src => (src as BDGood).D40.D40T));
            d40P = new Lazy<IUiBindableControl>(() =>
            {
                // On change, D40N's width follows D40P (114 for 'CLE', 205 otherwise), and then
                // UpdateScreenElements may set it again. For example, 'CLE' on the first good ends
                // at 130.
                var control = GetDocumentPicker(null, 10, 0, null, src => (src as BDGood).D40.D40P);

                if (control != null)
                {
                    control.ValueChangedEvent += (sender) =>
                    {
                        D40N.Width = dataSource.D40.D40P.Value == "CLE" ? 114 : 205;
                        UpdateScreenElements();
                    };
                }

                return control;
            });

            d40N = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D40.D40N));
            d40NPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 0, null, src => (src as BDGood).D40.D40NPicker));
            d40DDate = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentDateBox(null, 0, 0, null, src => (src as BDGood).D40.D40D);

                // The date box's font is reduced to size 9 while keeping its family.
                control.Font = new Font(control.Font.FontFamily, 9f);
                return control;
            });

            d40Prknr = new Lazy<IUiBindableControl>(() =>
            {
                // The editability callback always returns false. The inner input box is removed
                // from the tab order and hands focus on when entered, so typing into it is
                // skipped; its list opens from D40PRKNRS with F3.
                var control = GetDocumentPicker(null, 10, 12, () => false, src => (src as BDGood).D40.D40PRKNR) as IUiPickerControl;
                if (control != null)
                {
                    var inputControl = (control?.Model as MuitineUiModelPickerDescriptor)?.InputControl;
                    if (inputControl != null)
                    {
                        inputControl.TabStop = false;
                        inputControl.Enter += (sender, e) => control.SelectNext();
                    }

                    control.ValueChangedEvent += OnDocumentStateChanged;
                }
                return control;
            });

            d40Prknrs = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentTextBox(null, 0, 0, src => (src as BDGood).D40.D40PRKNRS);
                // F3 in D40PRKNRS opens the D40PRKNR picker's list. The call is queued through
                // UiSystem.StartNew instead of running inside the key event.
                control.KeyUpped += (sender, e) =>
                {
                    if ((e as KeyPressedEventArgs)?.KeyPressedChar == "F3")
                        UiSystem.StartNew(() =>
                        {
                            (d40Prknr?.Value?.Model as ClassificationUiModelPickerDescriptor)?.Control?.PerformShowList();
                        });
                };
                control.ValueChangedEvent += OnDocumentStateChanged;
                return control;
            });
            d40SAR = new Lazy<IUiControl>(() =>
            {
                var imp40 = Factory.UserInterface.Containers.Panel;
                // A 51x19 panel for the origin-documents control, kept so that ResetBinding can
                // swap its inner control.
                imp40.Size = new System.Drawing.Size(51, (Int32)(19));
                imp40.AutoSize = false;
                imp40.AddControl(GetD40SarControl());
                return imp40;
            });

            // Reuses the keyUp handler defined above for D313MatVnt.
            d41MatVnt = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, keyUp, 10, 0, null, src => (src as BDGood).D41.D41MatVnt));
            d41VP = new Lazy<IUiBindableControl>(() =>
            {
                var vp = GetDocumentViewTextBox(null, 10, 0, false, src => (src as BDGood).D41.D41VP);
                vp.TabStop = false;
                vp.ReadOnly = true;
                return vp;
            });
            d41K = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(null, 0, 0, src => (src as BDGood).D41.D41K));
            // Opens the additional-units dialog, passing a callback that reads D41K.IsEditable.
            unitsListButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString("Sarasas"), () => ShowUnitsListWindow(), new Size(49, 17), 8, () => dataSource.D41.D41K.IsEditable));
            d42 = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(null, 0, 0, src => (src as BDGood).D42.D42));
            d43 = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 0, null, src => (src as BDGood).D43));
            undgPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 0, null, src => (src as BDGood).UNDG));
            placeOfLoading = new Lazy<IUiBindableControl>(() =>
            {
                var imp11 = GetDocumentTextBox(null, 0, 275, src => (src as BDGood).Pakr_Vie);
                return imp11;
            });
            placeOfUnLoading = new Lazy<IUiBindableControl>(() =>
            {

                var imp12 = GetDocumentTextBox(null, 0, 275, src => (src as BDGood).Iskr_Vie);
                return imp12;
            });
            transpMbPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(null, 0, 40, null, src => (src as BDGood).Transp_MB));

            vdWAS = new Lazy<IUiBindableControl>(() =>
            {
                // Changing VDWAS calls the document's OnVDValueChange for this good, then
                // refreshes the layout and raises a state change.
                var control = GetDocumentCheckBox(null, 0, 0, src => (src as BDGood).VDWAS);
                if (control != null)
                    control.ValueChangedEvent += (sender) =>
                    {
                        dataSource.Bd.OnVDValueChange(dataSource, null, true);
                        UpdateScreenElements();
                        OnDocumentStateChanged(this);
                    };
                return control;
            });

            vdWASButton = new Lazy<IUiControl>(() =>
            {
                // Edit mode follows IsReadOnly here and again in UpdateScreenElements. Clicking
                // opens the VD form only while VDWAS is set.
                var button = GetButton("VD", () => ShowVDWindow(), new Size(23, 15));
                if (button != null)
                    button.IsEditMode = !IsReadOnly;
                button.TabStop = false;
                return button;
            });
            mifButton = new Lazy<IUiControl>(() =>
            {
                // Starts enabled and in the tab order; the MifRows handler below changes its tab
                // stop.
                var button = GetButton("MĮF", () => ShowMIFWindow(), new Size(23, 15));
                button.Enabled = true;
                button.TabStop = true;
                return button;
            });
            // Attached at once. Whenever DistributeToGoods changes, the MIF button leaves the tab
            // order while distribution is on; reading MIFButton builds the button if needed.
            dataSource.Bd.Header.MifRows.DistributeToGoodsChangedEvent += (sender, e) => this.MIFButton.TabStop = !dataSource.Bd.Header.MifRows.DistributeToGoods;
            d45 = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentViewTextBox(null, 0, 0, false, src => (src as BDGood).D45);
                return control;
            });
            d46 = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(null, 0, 0, src => (src as BDGood).D46));
            d42_PPPText = new Lazy<IUiControl>(() =>
            {
                // A 7-point label with zero padding and margin, placed beside D42_PPP.
                var control = GetLabelControl(Lang.GetString("AdditionalVATPaymentWorth"), 7f);
                if (control != null)
                {
                    control.UiPadding = new UiPadding(0);
                    control.UiMargin = new UiPadding(0);
                }
                return control;
            });
            d42_PPP = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentViewTextBox(null, 7, 0, false, src => (src as BDGood).D42.D42_PPP);
                return control;
            });
            d441 = new Lazy<IUiBindableControl>(() =>
            {
                // The five D44 boxes from D441 to D445 share one style: view-only, read-only and
                // grey text.
                var control = GetDocumentViewTextBox(null, 9, 0, false, src => (src as BDGood).D44.D441);
                control.ReadOnly = true;
                control.ForeColor = System.Drawing.Color.Gray;
                return control;
            });
            d442 = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentViewTextBox(null, 9, 0, false, src => (src as BDGood).D44.D442);
                control.ReadOnly = true;
                control.ForeColor = System.Drawing.Color.Gray;
                return control;
            });
            d443 = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentViewTextBox(null, 9, 0, false, src => (src as BDGood).D44.D443);
                control.ReadOnly = true;
                control.ForeColor = System.Drawing.Color.Gray;
                return control;
            });
            d444 = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentViewTextBox(null, 9, 0, false, src => (src as BDGood).D44.D444);
                control.ReadOnly = true;
                control.ForeColor = System.Drawing.Color.Gray;
                return control;
            });
            d445 = new Lazy<IUiBindableControl>(() =>
            {
                var control = GetDocumentViewTextBox(null, 9, 0, false, src => (src as BDGood).D44.D445);
                control.ReadOnly = true;
                control.ForeColor = System.Drawing.Color.Gray;
                return control;
            });

            // Opens the KP7 or KP8 table; NationalProcedureValueChanged sets this button's text
            // and visibility.
            taxesButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString("TableButton"), () => TaxesTableButtonClick(), new System.Drawing.Size(52, 20)));
            taxesTablesCaption = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("TaxesCountTable"), 8));
            additionalInfoButton = new Lazy<IUiControl>(() => GetDocumentButton(Lang.GetString("AdditionalInfoButtonCaption"), () => ChangeAdditionalInfoButtonClick(), 8));
            documentsListButton = new Lazy<IUiControl>(() =>
            {
                var button = GetButton(Lang.GetString("DocumentsListButtonCaption"), () => DocumentsListButtonClick(), new Size(49, 19));
                button.Enabled = true;
                return button;
            });
            // The caption is chosen once, when InitializeControls runs, from the header D001 at
            // that moment: TR gets one text and every other value another. An ST header also hides
            // the button.
            string captions;
            if (dataSource.Bd.Header.D001.Value == "TR")
                captions = Lang.GetString("NtksPButton");
            else
                captions = Lang.GetString("MDASAdditionalInfoButtonCaption");
            mdasInfoList = new Lazy<IUiControl>(() =>
            {
                var button = GetButton(captions, () => MDASAdditionalInfoButtonClick(), new Size(56, 19));
                button.Enabled = true;
                if (dataSource.Bd.Header.D001.Value == "ST")
                    button.Visible = false;

                return button;
            });
            // Shown only when the good's GoodPADKM is 1; a missing good or value counts as not 1.
            // UpdateScreenElements applies the same rule to Visible.
            padkmInfoBox = new Lazy<IUiControl>(() => GetDocumentCaption("PADKM", 9, 0, () => dataSource?.GoodPADKM?.Value == 1));
            dtarEditButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString("DTAR"), () => DtarButtonClick(), new System.Drawing.Size(49, 19)));
            // Runs dataSource.CalculateTaxes and refreshes the taxes list through
            // CalculateTaxesButtonClick.
            calculateTaxesButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString("BDBisSkaiciuotiMokesciusButtonCaption"), () => CalculateTaxesButtonClick(), new Size(150, 18), 8, null));
            d47S = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(null, 0, 0, true, src =>
            {
                return (src as BDGood).D47.D47S;
            }));
            d47S2 = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(null, 0, 0, false, src =>
            {
                return (src as BDGood).D47.D47S2;
            }));
            d47SB = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(null, 0, 0, false, src =>
            {
                return (src as BDGood).D47.D47SB;
            }));
            // Built by GetTaxesControl, which also replaces taxesDescriptor, so the descriptor
            // exists once this container has been read.
            taxesListContainer = new Lazy<IUiControl>(() =>
            {
                return GetTaxesControl();
            });
            summaryListContainer = new Lazy<IUiControl>(() =>
            {
                // The summary list reads BD.Header.TaxesSummary, the same object that
                // CalculateSummary recomputes.
                summaryDescriptor = new SummaryUiModelListDescriptor(dataSource, BD.Header.TaxesSummary);
                summaryDescriptor.Initialize(Factory);
                summaryDescriptor.ControlGotFocus += (sender, e) =>
                {
                    // Focusing the summary list hides whatever focus control the active window's
                    // focus container is showing.
                    activeForm?.ActiveUiFocusContainer?.HideFocusControl();
                };
                return summaryDescriptor.GetControl();
            });
            summaryDisplayContainer = new Lazy<IUiControl>(() =>
            {
                // Gets this controller as its source; UpdateScreenElements shows it only when the
                // document has more than one good.
                var summaryDisplay = new Bis17UiModelDecriptor(this);
                summaryDisplay.Initialize(Factory);
                return summaryDisplay.GetControl();
            });

            // Totals are computed at start-up. Because CalculateSummary reads their Value, this
            // also builds D47S and D47S2.
            this.CalculateSummary();

            // Reading d40P.Value builds the D40P picker during initialisation, and the handler is
            // attached only if it exists. Outside IMdas, 'CLE' sets D40N to 114 and runs full
            // validation of D40D; any other value turns on D40P's validation mode.
            if (d40P.Value != null)
                DataSource.D40.D40P.ValueChangedBeforeValidation += (sender, e) =>
                {
                    if (!DataSource.Bd.IsIMdas)
                    {
                        D40N.Width = DataSource.D40.D40P.Value == "CLE" ? 114 : 205;
                        if (DataSource.D40.D40P.Value == "CLE")
                            DataSource.D40.D40D.PerformFullValidation();
                        else
                            DataSource.D40.D40P.IsValidationMode = true;
                    }
                };

            attachmentsListButton = new Lazy<IUiControl>(() => GetButton(Lang.GetString("Files"), () => AttachmentsListButtonClick(), new Size(56, 19)));

            // Rebinds every control built so far to the current good.
            ResetBindings();
        }

        private void AttachmentsListButtonClick()
        {
            // The good's own D44AttachmentsEdit handles the files list.
            dataSource.D44AttachmentsEdit();
        }

        /// <summary>
        /// As an async void handler it cannot be awaited by its caller, so exceptions from before
        /// and after the await are caught here and shown in UiExceptionBox.
        /// </summary>
        private async void DtarButtonClick()
        {
            try
            {
                var args = new System.ComponentModel.CancelEventArgs();
                // The button's screen rectangle is passed to place the editor. The CancelEventArgs
                // lets EditDtarDetail report a cancel, in which case no state change is raised.
                await dataSource.EditDtarDetail(args, DtarEditButton.ScreenRectangle);
                if (args.Cancel)
                    return;

                OnDocumentStateChanged(this);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        protected override void ResetBindings()
        {
            try
            {
                // Base rebinding runs first, then the three list controls, the taxes list and the
                // mark pickers. Reading the pickers' .Value builds them if they do not exist. Any
                // exception is discarded, so the steps after a failing one are skipped.
                base.ResetBindings();
                (d311SarControl?.Model as UiModelUserControl)?.ResetBindings(dataSource);
                (d312SarControl?.Model as UiModelUserControl)?.ResetBindings(dataSource);

                (d40SarControl?.Model as UiModelUserControl)?.ResetBindings(dataSource);

                taxesDescriptor?.ResetBinding(dataSource.Taxes);

                nationalMarkPicker?.Value?.ResetBinding(dataSource);
                firstCommunityMarkPicker?.Value?.ResetBinding(dataSource);
                secondCommunityMarkPicker?.Value?.ResetBinding(dataSource);
            }
            catch { }
        }

        /// <summary>
        /// Carries the unfinished end of the previous line into the focused one. Example: previous
        /// OriginalText 'ABCDEF' with current text 'ABCD' leaves 'EF', so a focused text of 'X'
        /// becomes 'EFX' with the caret at position 2.
        /// </summary>
        private void UpdateOriginalText(IUiBindableTextBox focusedControl, IUiBindableTextBox previousControl)
        {
            if (focusedControl == null)
                return;

            // Tik kai nors kiek eilutė prasideda ir visa turi text'o senosios komponentės turinį.
            focusedControl.OriginalText = null;
            // Stops when there is no previous box or its OriginalText is null or whitespace; the
            // focused box's OriginalText has already been cleared.
            if (String.IsNullOrWhiteSpace(previousControl?.OriginalText))
                return;

            var oldText = previousControl.OriginalText.TrimEnd();
            var textTrimmed = (previousControl as IUiControl).Text.TrimEnd();

            // Nothing is carried when the trimmed previous text is not shorter than its
            // OriginalText, or when it is empty.
            if (oldText.Length <= textTrimmed.Length || textTrimmed.Length == 0)
                return;

            // The remainder is whatever follows the length of the current text, for example length
            // 4 of 'ABCDEF' gives 'EF'.
            var reminder = oldText.Substring(textTrimmed.Length);

            (focusedControl as IUiControl).Text = reminder + (focusedControl as IUiControl).Text;
            // The caret position is posted to the UI synchronization context, so it is set after
            // the Enter handler returns rather than inside it.
            UiSystem.Context.Post(state => focusedControl.SelectionStart = reminder.Length, null);
        }

        private void NationalProcedureValueChanged(object sender, EventArgs e)
        {
            // Reading TaxesButton builds the button if needed. Its text comes from the current
            // taxes table mode.
            TaxesButton.Text = TaxesTableExtension.ToString(dataSource.D37.TaxesTableMode);

            // The button and its caption are shown only when the mode is not KP9 and D47S is
            // editable. UpdateScreenElements calls this method with null arguments to re-apply the
            // rule.
            bool visible = dataSource.D37.TaxesTableMode != TaxesTable.KP9 && dataSource.D47.D47S.IsEditable;
            TaxesButton.Visible = visible;
            TaxesTablesCaption.Visible = visible;
        }

        private IUiControl GetD40SarControl()
        {
            // Each call builds a new origin-list control and stores it. When the list changes,
            // UpdateOriginTitle(false) recomputes D40 from the list and GoodFunctionRun runs
            // AfterValueChanged on OriginList.
            var control = TemporaryListCheckBoxAndButtonUserControl<BDGoodListItem>.GetPreparedControl(Factory,
                () => dataSource.D40.D40SAR,
                () => dataSource.D40.OriginList,
                Lang.GetString("OriginDocumentsList"),
                document => new OriginDocumentsUiModelListDescriptor(document, dataSource.D40.OriginList),
                this, true,
                () =>
                {
                    UpdateOriginTitle(false);
                    BD.GoodFunctionRun(dataSource.D40.OriginList, BdGoodOperationMode.AfterValueChanged);
                }, "");
            control.UiAnchorStyle = UiAnchorStyle.Left;
            d40SarControl = control;
            // Each call adds another handler to D40SAR. When D40SAR is cleared on an IE07 header,
            // the D40NPicker, PRKNR and PRKNRS controls are rebound and made editable again.
            dataSource.D40.D40SAR.ValueChangedBeforeValidation += (sender, e) =>
            {
                if (!dataSource.D40.D40SAR && dataSource.Bd.Header.IsUsedIE07)
                {
                    D40NPicker.UpdateBinding();
                    D40NPicker.IsEditMode = !dataSource.D40.D40SAR;
                    D40PRKNR.IsEditMode = !dataSource.D40.D40SAR;
                    D40PRKNRS.IsEditMode = !dataSource.D40.D40SAR;
                }
            };
            return control;
        }

        private IUiControl GetD312SarControl()
        {
            // Builds the cargo description list control. After the list changes, UpdateTitle(true)
            // validates D311SAR against the whole D31 group.
            d312SarControl = TemporaryListCheckBoxAndButtonUserControl<BDTemporaryListItem>.GetPreparedControl(Factory,
                () => dataSource.D31.D312.D312SAR,
                () => dataSource.D31.D312.CargoDescriptionList,
                Lang.GetString("BDCargoDescription"),
                document => new CargoDescriptionUiModelListDescriptor(document, dataSource.D31.D312.CargoDescriptionList),
                this, true,
                () => UpdateTitle(true),
                Lang.GetString("CargoDescriptionButtonCaption"));
            return d312SarControl;
        }

        private IUiControl GetD311SarControl()
        {
            // Builds the containers list control. After the list changes, UpdateTitle(true)
            // validates against D31, then GoodFunctionRun runs with D311SAR itself as its
            // argument.
            d311SarControl = GoodListCheckBoxAndButtonUserControl<Fendezo.Muitine.Customs.BD.Goods.Container>.GetPreparedControl(Factory,
                () => dataSource.D31.D311SAR,
                () => dataSource.D31.ContainersList,
                Lang.GetString("ContainersListL311"),
                document => new ContainersUiModelListDescriptor(document, dataSource.D31.ContainersList),
                this, true,
                () =>
                {
                    UpdateTitle(true);
                    BD.GoodFunctionRun(dataSource.D31.D311SAR, BdGoodOperationMode.AfterValueChanged);
                },
                Lang.GetString("Kont"));
            return d311SarControl;
        }

        private IUiContainer GetTaxesControl()
        {
            // Creates a new descriptor over dataSource.Taxes and replaces taxesDescriptor, so
            // every rebuild leaves CalculateTaxesButtonClick and ResetBindings working on the
            // latest list.
            taxesDescriptor = new TaxesUiModelListDescriptor(dataSource, dataSource.Taxes);
            taxesDescriptor.Initialize(Factory);
            taxesDescriptor.ControlGotFocus += (sender, e) =>
            {
                activeForm?.ActiveUiFocusContainer?.HideFocusControl();
                // Focusing the taxes list also reports D47S as the entered item, which passes
                // through OnDocumentItemEnter's navigator and menu logic.
                OnDocumentItemEnter(dataSource.D47.D47S);
            };
            taxesDescriptor.DeleteEvent += item =>
            {
                // Deleting a row or finishing an edit recomputes the header totals and refreshes
                // D47S and D47S2.
                CalculateSummary();
            };
            taxesDescriptor.EditModeFinished += form =>
            {
                CalculateSummary();
            };
            taxesDescriptor.OnAfterEditData += (sender, e) =>
            {
                // OrderBy is stable, so rows with equal EilNr keep their order. The list is
                // cleared and refilled in place, so the same Taxes collection object is kept.
                var sortedTaxes = dataSource.Taxes.OrderBy(it => it.EilNr.Value).ToList();
                dataSource.Taxes.Clear();
                dataSource.Taxes.AddRange(sortedTaxes);
                taxesDescriptor.PerformRefreshData();
            };
            taxesDescriptor.UiDockStyle = UiDockStyle.Fill;
            var container = (IUiContainer)taxesDescriptor.GetControl();
            // The container gets a fixed 380x138 size after Fill docking is set on the descriptor.
            container.Size = new Size(380, 138);
            return container;
        }

        /// <summary>
        /// Asks the D33 item to show its picker: MustShowForm, the picker type and a screen area at
        /// the sender's position and size are set, and then D33 is validated. A sender that is not
        /// an IUiControl gives an empty rectangle at the origin.
        /// </summary>
        private void ShowKpnForm(object sender, KpnPickerType pickerType = default(KpnPickerType))
        {
            dataSource.D33.D33.MustShowForm = true;
            dataSource.D33.D33.PickerType = pickerType;
            var control = sender as IUiControl;
            dataSource.D33.D33.Area = new Rectangle(control?.ScreenRectangle.Location ?? new Point(), control?.Size ?? new Size());
            dataSource.D33.D33.Validate();
            OnDocumentStateChanged(sender);
        }

        private void CalculateTaxesButtonClick()
        {
            // Taxes are recomputed on the good, then the state change is raised and the list
            // redrawn. This relies on taxesDescriptor, which exists once TaxesListContainer has
            // been read.
            dataSource.CalculateTaxes();
            OnDocumentStateChanged(this);
            taxesDescriptor.PerformRefreshData();
        }

        private void MDASAdditionalInfoButtonClick()
        {
            // After the edit dialog, header D15A and D17A are flagged for update. Focus goes to
            // D34A when that control exists, otherwise to the control after the MDAS button.
            dataSource.BdAdditionalDataEdit();
            dataSource.Bd.Header.D15.D15A.MustUpdate = true;
            dataSource.Bd.Header.D17.D17A.MustUpdate = true;
            if (d34A.Value != null)
                d34A.Value.Focus();
            else
                MDASInfoList.SelectNext();
            OnDocumentStateChanged(this);
        }

        /// <summary>
        /// Raised at the end of OnDocumentItemEnter, after the active good and navigator have been
        /// updated.
        /// </summary>
        public event EventHandler GoodItemEntered;
        protected override void OnDocumentItemEnter(IDocumentItem documentItem)
        {
            // Copies the document's active item into ActiveGoodItem and syncs the navigator, then
            // refreshes the menu and notifies listeners. Example: entering good 3 sets GoodIndex
            // to 3, good 1 leaves it unchanged, and no active good sets it to 0.
            base.OnDocumentItemEnter(documentItem);
            if (BD.ActiveDocumentItem != null)
                BD.ActiveGoodItem = BD.ActiveDocumentItem;

            var activeGood = BD.GetActiveGood();

            if (activeGood?.D321?.Value != 1)
            {
                BD.Navigator.GoodIndex = activeGood?.D321?.Value ?? 0;
            }

            // Reference comparison with the good recorded on the last leave. The menu refresh is
            // queued through UiSystem.StartNew.
            if (activeGood != lastActiveGood)
                UiSystem.StartNew(() => UiSystem.MainForm.RefreshMenu());

            if (GoodItemEntered != null)
                GoodItemEntered(this, EventArgs.Empty);
        }

        protected override void OnDocumentItemLeave(IDocumentItem documentItem)
        {
            base.OnDocumentItemLeave(documentItem);

            // The active good is recorded before ActiveGoodItem is cleared, so the next enter can
            // tell whether the good changed.
            lastActiveGood = BD.GetActiveGood(false);

            BD.ActiveGoodItem = null;
        }

        #region GetBindableControl

        public override IUiBindableControl GetBindableControl(object fieldSource, string fieldName, Func<IUiBindableControl> controlGetter, System.Drawing.Size size, Boolean attachEnterEvents = true, Func<Object, Object> sourceGetter = null)
        {
            // Field sources are resolved by applying sourceGetter to dataSource when one is given.
            // Only sources that are IDocumentItem get the extra handler; anything else gets the
            // base behaviour alone.
            IUiBindableControl bindableControl = base.GetBindableControl(fieldSource, fieldName, controlGetter, size, attachEnterEvents, sourceGetter);

            if (sourceGetter != null)
                fieldSource = sourceGetter(dataSource);

            IDocumentItem itemSource = fieldSource as IDocumentItem;

            if (itemSource != null)
            {
                bindableControl.ValueChangedEvent += (object sender) =>
                {
                    var control = sender as IUiBindableControl;
                    if (control != null)
                    {
                        // A binding object that is not an IDocument is passed to GoodFunctionRun
                        // as null.
                        var document = control.BindingObject as IDocument;
                        BD.GoodFunctionRun(document, BdGoodOperationMode.AfterValueChanged);
                        OnDocumentStateChanged(sender);
                    }
                };
            }

            return bindableControl;
        }

        #endregion
        private void DocumentsListButtonClick()
        {
            // The list descriptor (IMDAS or regular) is chosen when the form builds, from the
            // document's IsIMdas at that time.
            UiSystem.ShowDialog(() =>
            {
                var bdBisListForm = new BdBisListUiModelForm<ProducedDocument>(dataSource,
                    Lang.GetString("D44GoodDocumentsFormCaption"),
                    document =>
                    {
                        BDDocument bd = dataSource.Bd;
                        return bd.IsIMdas ? new IMDASProducedDocumentsUiModelListDescriptor(document, dataSource.D44.DocumentList) : (IUiModelListDescriptor)new ProducedDocumentsUiModelListDescriptor(document, dataSource.D44.DocumentList);
                    },controlsFactory: this);

                bdBisListForm.Initialize(UiSystem.Instance.Factory);

                return bdBisListForm.GetControl() as IUiForm;
            });

            // After the dialog closes, duplicate documents are listed. A warning result of 1
            // renumbers them with Replace, and every other result uses NotReplace.
            var documentNameAndTypeList = dataSource.D44.CheckDocumentUniquiness();

            if (documentNameAndTypeList.Count > 0)
            {
                var res = UiSystem.ShowWarning(Lang.GetString("NotUniqueDocuments", String.Join(Environment.NewLine, documentNameAndTypeList)), Lang.GetString("Numeruoti") + ";" + Lang.GetString("Pasalinti"), Lang.GetString("Attention"), UiMessageBoxIcon.Warning);

                if (res == 1)
                {
                    dataSource.D44.ManageNotUniqueDocuments(NotUniqueDocumentManageMode.Replace);
                }
                else
                {
                    dataSource.D44.ManageNotUniqueDocuments(NotUniqueDocumentManageMode.NotReplace);
                }
            }

            // Revalidates D44 with itself as the source.
            dataSource.D44.Validate(dataSource.D44);

            // Only when editing the first good, every later good (Skip(1)) also has its D44
            // revalidated.
            if (dataSource.D321.Value == 1)
            {
                dataSource?.Bd?.Goods?.Skip(1)?.ToList()?.ForEach(item => item.D44.Validate());
            }

            // EK and IM headers send focus to D34A when that control exists; all others send it to
            // D35.
            if (new[] { "EK", "IM" }.Contains((string)dataSource.Bd.Header.D001))
                d34A.Value?.Focus();
            else
                d35.Value.Focus();

            BD.GoodFunctionRun(dataSource.D44.DocumentList, BdGoodOperationMode.AfterValueChanged);

            OnDocumentStateChanged(this);
        }

        private void ChangeAdditionalInfoButtonClick()
        {
            // NotIMdas, or a missing Bd, uses D44AdditionalDataEdit; IMdas opens the
            // AdditionalInformation list dialog. Both paths then revalidate and focus the
            // documents list button.
            if (!(dataSource?.Bd?.IsIMdas == true))
            {
                dataSource.D44AdditionalDataEdit();
            }
            else
            {
                UiSystem.ShowDialog(() =>
                {
                    var additionalInfoListForm = new BdTemporaryListUiModelForm<AdditionalInformation>(dataSource,
                        Lang.GetString("AdditionalInfo"),
                        document =>
                        {
                            return new AdditionalInformationUiModelListDescriptor(document, dataSource.D44.AdditionalInformationList);
                        }, controlsFactory: this);

                    additionalInfoListForm.Initialize(UiSystem.Instance.Factory);

                    return additionalInfoListForm.GetControl() as IUiForm;
                });
            }
            dataSource.D44.ValidateAdditionalInformation();
            dataSource.D44.Validate();
            documentsListButton.Value.Focus();
            OnDocumentStateChanged(this);
        }

        private void TaxesTableButtonClick()
        {
            String taxType = "";
            // Only KP7 and KP8 open a table; any other mode returns without a dialog.
            if (dataSource.D37.TaxesTableMode == TaxesTable.KP7)
                taxType = "KP7";
            else if (dataSource.D37.TaxesTableMode == TaxesTable.KP8)
                taxType = "KP8";
            else return;

            UiSystem.ShowDialog(() =>
            {
                if (dataSource.D37.TaxesTableMode == TaxesTable.KP7)
                {
                    // KP7 edits TemporaryImportedProductsList in the LIP form, and KP8 edits
                    // ReimportedCompensationProductsList in the compensation form, both tagged
                    // with taxType.
                    var taxTable = new BdTemporaryListForm.BdTemporaryListLIPItemsUiModelForm(dataSource, document => new TemporaryItemsTaxesUiModelListDescriptor(document, dataSource.TemporaryImportedProductsList, taxType),controlsFactory: this);

                    taxTable.Initialize(this.Factory);

                    return taxTable.GetControl() as IUiForm;
                }
                else
                {
                    var taxTable = new BdTemporaryListForm.BdTemporaryListWithCompensationItemUiModelForm(dataSource, document => new TemporaryItemsTaxesUiModelListDescriptor(document, dataSource.ReimportedCompensationProductsList, taxType), controlsFactory: this);

                    taxTable.Initialize(this.Factory);

                    return taxTable.GetControl() as IUiForm;
                }
            });
        }

        private void ShowMIFWindow()
        {
            UiSystem.ShowDialog(() =>
            {
                var mifUiModel = new MIFUiModelForm();

                mifUiModel.Initialize(Factory, dataSource);

                return mifUiModel.GetControl() as IUiForm;
            });
            // A state change is raised after the MIF dialog closes, whatever was done in it.
            OnDocumentStateChanged(this);
        }

        private void ShowVDWindow()
        {
            // Does nothing unless VDWAS is set.
            if (dataSource.VDWAS.Value)
                (dataSource.Document as BDDocument).ShowVdBisForm(this.DataSource, new EventArgs());
        }

        private void ShowUnitsListWindow()
        {
            UiSystem.ShowDialog(() =>
            {
                // The dialog caption includes this good's number. The list is shown with the
                // additional units descriptor, passing false.
                var unitsListUiModel = new BdTemporaryListUiModelForm<BDTemporaryListItem>(dataSource,
                Lang.GetString("ItemNoAdditionalUnitsList", dataSource.D321.Value),
                document =>
                {
                    return new AdditionalUnitsUiModelListDescriptor(document, dataSource.D41.AdditionalUnits, false);
                }, controlsFactory: this);

                unitsListUiModel.Initialize(UiSystem.Instance.Factory);

                return unitsListUiModel.GetControl() as IUiForm;
            });
            // D41MatVnt is rebound after the dialog, so it shows any change made there.
            d41MatVnt.Value.UpdateBinding();
            OnDocumentStateChanged(this);
        }

        private void DMEgzSarAction()
        {
            UiSystem.ShowDialog(() =>
            {
                // Edits the good's DmEgzList; nothing is revalidated after it closes.
                var DMEgzSARUiModel = new BdBisListUiModelForm<BDGoodListItem>(dataSource,
                Lang.GetString("AdditionalCodesForReturningPayments"),
                document =>
                {
                    return new AdditionalCodesForReturnPaymentsUiModelListDescriptor(document, dataSource.D31.D313.DmEgzList);
                }, controlsFactory: this);

                DMEgzSARUiModel.Initialize(UiSystem.Instance.Factory);

                return DMEgzSARUiModel.GetControl() as IUiForm;
            });
        }

        /// <summary>
        /// Validates D311SAR against itself when fromList is false (checkbox change) or against the
        /// whole D31 group when it is true (list edit), then raises a state change.
        /// </summary>
        private void UpdateTitle(Boolean fromList = false)
        {
            IDocument doc;
            if (!fromList)
                doc = dataSource.D31.D311SAR;
            else
                doc = dataSource.D31;
            dataSource.D31.D311SAR.Validate(doc);

            OnDocumentStateChanged(this);
        }

        /// <summary>
        /// Skipped for TR headers. It either collapses D40 to one origin or stores the
        /// various-origins title.
        /// </summary>
        private void UpdateOriginTitle(Boolean listEnable = false)
        {
            if (this.dataSource?.Bd?.Header?.D001?.Value == "TR")
                return;

            if (dataSource == null)
                return;

            var singleOriginSource = dataSource.D40.OriginList.Count <= 1;

            // Takes the collapse branch when D40SAR is off, or when listEnable is false and there
            // is at most one origin. Example: D40SAR on with two origins and listEnable false
            // takes the else branch.
            if (!dataSource.D40.D40SAR || (!listEnable && singleOriginSource))
            {
                // The first origin's picker, reference and item identifier are copied into D40P,
                // D40N and D40PRKNRS, the controls are made editable and D40SAR is forced off.
                var firstOrigin = dataSource.D40.OriginList.FirstOrDefault();
                if (firstOrigin != null)
                {
                    dataSource.D40.D40P.Value = firstOrigin.POriginPicker.Value;
                    dataSource.D40.D40N.Value = firstOrigin.ReferencePlain;
                    dataSource.D40.D40PRKNRS.Value = firstOrigin.goodsItemIdentifier.ToString();
                }

                UpdateBindableControl(D40P, true);
                UpdateBindableControl(D40N, true);

                dataSource.D40.D40SAR.Value = false;
                if (D40SAR != null)
                    D40SAR.UpdateControl();

                UpdateScreenElements();
                OnDocumentStateChanged(this);
            }
            else
            {
                // With several origins, StoreVariousTitle runs and the D40 controls are editable
                // only while D40SAR is off; IE07 headers also cover D40NPicker, PRKNR, PRKNRS and
                // D40T.
                dataSource.D40.StoreVariousTitle();
                UpdateBindableControl(D40P, !dataSource.D40.D40SAR);
                UpdateBindableControl(D40N, !dataSource.D40.D40SAR);

                UpdateScreenElements();

                if (dataSource.Bd.Header.IsUsedIE07)
                {
                    UpdateBindableControl(D40NPicker, !dataSource.D40.D40SAR);
                    UpdateBindableControl(D40PRKNR, !dataSource.D40.D40SAR);
                    UpdateBindableControl(D40PRKNRS, !dataSource.D40.D40SAR);
                    UpdateBindableControl(D40T, !dataSource.D40.D40SAR);
                }
            }

        }

        private void ImportGoodsFromTextFile()
        {
            // The engine is created with the current document and its Options are handed to the
            // import dialog's controller.
            BDGoodImportEngine engine = new BDGoodImportEngine(MuitineApplication.Environment, dataSource.Bd);

            if (UiSystem.ShowDialog(() =>
            {
                var ctrl = new BisImportUiModelController(Factory, engine.Options);
                ctrl.IsEditMode = true;
                var imf = new BisImportUiModelForm(engine);
                imf.Initialize(ctrl, false);
                return imf.GetControl() as IUiForm;
            }) != DialogResultOk)
                return;

            // The form reload starts on a thread-pool task and is not awaited, so the layout
            // refresh and state change below run without waiting for it.
            Task.Run(async () =>
            {
                await dataSource.Bd.ReloadForm();
            });

            UpdateScreenElements();
            OnDocumentStateChanged(this);
        }

        private void ResetBinding()
        {
            // A null control (its factory returned null) is skipped; the others are bound to the
            // item's Value.
            Action<IUiBindableControl, IDocumentItem> bindControl = (control, documentItem) =>
                {
                    if (control != null)
                        control.SetBinding(documentItem, "Value");
                };
            // Reading each property builds its control, so this rebinding creates every listed
            // control.
            bindControl(D311r, dataSource.D31.D311.D311R);
            bindControl(D311vs, dataSource.D31.D311.D311VS);
            bindControl(D311r2, dataSource.D31.D311.D311R2);
            bindControl(D311vs2, dataSource.D31.D311.D311VS2);
            bindControl(D311ra, dataSource.D31.D311.D311RA);
            bindControl(D311vt, dataSource.D31.D311.D311VT);
            bindControl(D311kn, dataSource.D31.D311.D311KN);

            bindControl(D312p1, dataSource.D31.D312.D312P1);
            bindControl(D312p2, dataSource.D31.D312.D312P2);

            bindControl(D313vp, dataSource.D31.D313.D313VP);
            bindControl(D313k, dataSource.D31.D313.D313K);
            bindControl(D313MatVnt, dataSource.D31.D313.D313MatVnt);
            bindControl(D313vkp, dataSource.D31.D313.D313VKP);
            bindControl(D321, dataSource.D321);

            bindControl(D34A, dataSource.D34.D34A);
            bindControl(D34B, dataSource.D34.D34B);

            bindControl(D35, dataSource.D35);
            bindControl(D36, dataSource.D36);
            bindControl(D3711, dataSource.D37.D3711);
            bindControl(D3712, dataSource.D37.D3712);
            bindControl(D33, dataSource.D33.D33);
            bindControl(D332, dataSource.D33.D332);
            bindControl(D333, dataSource.D33.D333);
            bindControl(D334, dataSource.D33.D334);
            bindControl(D335, dataSource.D33.D335);

            bindControl(D372, dataSource.D37.D372);

            bindControl(D38, dataSource.D38);

            bindControl(D39, dataSource.D39.D39);
            bindControl(D40T, dataSource.D40.D40T);
            bindControl(D40P, dataSource.D40.D40P);
            bindControl(D40N, dataSource.D40.D40N);
            bindControl(D40NPicker, dataSource.D40.D40NPicker);
            bindControl(D40PRKNR, dataSource.D40.D40PRKNR);
            bindControl(D40PRKNRS, dataSource.D40.D40PRKNRS);

            bindControl(D41MatVnt, dataSource.D41.D41MatVnt);
            bindControl(D41K, dataSource.D41.D41K);

            bindControl(D42, dataSource.D42.D42);

            bindControl(D43, dataSource.D43);

            bindControl(UndgPicker, dataSource.UNDG);

            bindControl(VDWAS, dataSource.VDWAS);

            bindControl(D45, dataSource.D45);
            bindControl(D46, dataSource.D46);
            bindControl(D42_PPP, dataSource.D42.D42_PPP);

            bindControl(D441, dataSource.D44.D441);
            bindControl(D442, dataSource.D44.D442);
            bindControl(D443, dataSource.D44.D443);
            bindControl(D444, dataSource.D44.D444);
            bindControl(D445, dataSource.D44.D445);

            bindControl(D47S, dataSource.D47.D47S);
            bindControl(D47S2, dataSource.D47.D47S2);


            // Each panel's existing inner control at index 0 is removed and replaced with a
            // freshly built one for the current good. The taxes panel's rebuild also replaces
            // taxesDescriptor.
            ImportButton.Visible = dataSource.D321 == 1;
            ((IUiContainer)TaxesListContainer).RemoveControl(((IUiContainer)TaxesListContainer).UiControls[0] as IUiControl);
            ((IUiContainer)TaxesListContainer).AddControl(GetTaxesControl());

            ((IUiContainer)D311sar).RemoveControl(((IUiContainer)D311sar).UiControls[0] as IUiControl);
            ((IUiContainer)D311sar).AddControl(GetD311SarControl());
            ((IUiContainer)D312sar).RemoveControl(((IUiContainer)D312sar).UiControls[0] as IUiControl);
            ((IUiContainer)D312sar).AddControl(GetD312SarControl());

            ((IUiContainer)D40SAR).RemoveControl(((IUiContainer)D40SAR).UiControls[0] as IUiControl);
            ((IUiContainer)D40SAR).AddControl(GetD40SarControl());

            // Totals are recomputed once the rebinding is done.
            CalculateSummary();
        }

        #region UpdateScreenElements
        public override void UpdateScreenElements()
        {
            try
            {
                // The base refresh runs first and then these rules. Any exception is discarded, so
                // the rules after a failing one are skipped.
                base.UpdateScreenElements();

                // MIF editing is allowed except on IVartai and PervezimoVartai documents.
                MIFButton.IsEditMode = dataSource.Bd.Header.DocumentType != CustomsDocumentKind.IVartai && dataSource.Bd.Header.DocumentType != CustomsDocumentKind.PervezimoVartai;

                // D313VKP and the D312 list panel are hidden on every refresh. The taxes controls
                // follow D47S editability.
                d313vkp.Value.Visible = false;
                CalculateTaxesButton.Visible = dataSource.D47.D47S.IsEditable;
                TaxesListContainer.Enabled = dataSource.D47.D47S.IsEditable;

                ImportButton.Visible = dataSource.D321 == 1;
                // DmEgzSar is visible only for EK headers whose D005 is false.
                if (((string)dataSource.D31.D311.Bd.Header.D001) == "EK" && !dataSource.D31.D311.Bd.Header.D005.Value)
                    DmEgzSar.Visible = true;
                else
                    DmEgzSar.Visible = false;
                d312sar.Value.Visible = false;
                // The four classification links are shown only when the document can be saved and
                // their own field is editable.
                D33Link.Visible = BD.CanSave && this.dataSource.D33.D33.IsEditable;
                D332Link.Visible = BD.CanSave && this.dataSource.D33.D332.IsEditable;
                D333Link.Visible = BD.CanSave && this.dataSource.D33.D333.IsEditable;
                D334Link.Visible = BD.CanSave && this.dataSource.D33.D334.IsEditable;

                // The DTAR button needs the active DTAR module and a DtarMap on this good.
                dtarEditButton.Value.Visible = MuitineApplication.Environment.DtarModule.IsActive && dataSource.DtarMap != null;

                if (dataSource.Bd.Header.D001.Value == "TR" && D40T != null)
                    D40T.Visible = false;

                // When the _L40_Auto setting is on, header D004 is set, D012 is 'Z' and D40 has no
                // DTAR attached, D40D is copied from header D54D on every refresh.
                if (MuitineApplication.Environment.CustomsModule._L40_Auto && dataSource.Bd.Header.D004 && dataSource.Bd.Header.D01.D012.Value == "Z" && dataSource.D40?.IsDtarAttached != true)
                {
                    dataSource.D40.D40D.Value = (DateTime)dataSource.Bd.Header.D54.D54D;
                }


                // For 'CLE', the first good gets D40N at 130 with the date box shown, and other
                // goods get 180 without it. The PRKNR fields are hidden in both cases.
                if (dataSource.D40.D40P.Value == "CLE")
                {
                    if (dataSource.D321.Value == 1)
                    {
                        D40N.Width = 130;
                        D40DDate.Visible = true;
                    }
                    else
                    {
                        D40N.Width = 180;
                        D40DDate.Visible = false;
                    }
                    this.D40PRKNRS.Visible = false;
                    this.D40PRKNR.Visible = false;

                }
                else if (dataSource.Bd.IsIMdas)
                {
                    D40N.UpdateBinding();
                    if (dataSource.D40.D40PRKNRS.IsVisible)
                    {
                        D40N.Width = 180;
                        D40PRKNRS.Width = 40;
                    }
                    else
                    {
                        D40N.Width = 225;
                        D40PRKNRS.Width = 40;
                    }

                    this.D40PRKNRS.Visible = dataSource.D40.D40PRKNRS.IsVisible;
                    D40PRKNRS?.UpdateBinding();
                    if (D40P != null) D40P.IsEditMode = !dataSource.D40.D40SAR;
                    D40N.IsEditMode = !dataSource.D40.D40SAR;
                }
                else
                {
                    // Otherwise D40N's text is rebuilt by FillText before rebinding at width 205.
                    dataSource.D40.D40N.FillText();
                    D40N.UpdateBinding();
                    D40N.Width = 205;
                }
                // D40P stays visible while the origin list flag is off, or for import temporary
                // storage.
                if (D40P != null) D40P.Visible = !dataSource.D40.D40SAR || dataSource.D40.IsImportTemporaryStorage;

                VDWASButton.IsEditMode = !IsReadOnly;
                D40SAR.Visible = dataSource.D40.D40SAR.IsEditable;
                // D3712 is hidden for Tra documents.
                if (dataSource.Bd.DocumentKind == MuitineDocumentType.Tra)
                    D3712.Visible = false;

                // IsValueCreated avoids building the summary display only to hide it. The display
                // is shown only when the document has more than one good.
                if (summaryDisplayContainer.IsValueCreated)
                {
                    if (dataSource.Bd.Goods.Count > 1)
                        summaryDisplayContainer.Value.Visible = true;
                    else
                        summaryDisplayContainer.Value.Visible = false;
                }
                // Re-applies the taxes button rules with null arguments, since that method ignores
                // them.
                NationalProcedureValueChanged(null, null);
                PADKMInfoBox.Visible = dataSource?.GoodPADKM?.Value == 1;
            }
            catch { }
        }

        private void ShowAdditionalForm(object sender, EventArgs e)
        {
            BDGood good = dataSource;
            // Returns when the good has neither a car nor a gun record, when this method is
            // already showing a form, or when the good has no Bd. A null good also returns,
            // because both records read as null.
            if ((good?.D31?.CarRecord == null && good?.D31?.GunRecord == null) || isAdditionalWindowOpened || good.Bd == null)
                return;

            isAdditionalWindowOpened = true;
            try
            {
                // When both records exist, the car form opens first and then the gun form.
                if (good.D31.CarRecord != null)
                    good.Bd.ShowCarForm(new DataSourceEventArgs(dataSource, new Rectangle()));
                if (good.D31.GunRecord != null)
                    good.Bd.ShowGunForm(new DataSourceEventArgs(dataSource, new Rectangle()));

                OnDocumentStateChanged(this);
                // Focus moves to AdditionalInfoButton through a queued StartNew call. The finally
                // block clears the guard even if a form throws.
                UiSystem.StartNew(() =>
                {
                    AdditionalInfoButton.Focus();
                });
            }
            finally
            {
                isAdditionalWindowOpened = false;
            }
        }

        /// <summary>
        /// The explicit cast gives null when there is no active window, which the ?. calls that
        /// hide focus controls rely on.
        /// </summary>
        IUiForm activeForm => (IUiForm)UiSystem.Instance.WindowsManager.ActiveWindow;

        /// <summary>
        /// Sets the edit mode of a bindable control and refreshes its displayed binding value.
        /// </summary>
        static internal void UpdateBindableControl(IUiBindableControl control, Boolean isEditMode)
        {
            // A null control is ignored. UpdateOriginTitle uses this helper to lock or unlock D40
            // fields according to D40SAR.
            if (control == null)
                return;

            control.IsEditMode = isEditMode;
            control.UpdateBinding();
        }


        #endregion UpdateScreenElements
    }
}
