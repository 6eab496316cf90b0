/*
 * Builds and caches the input controls for an AirDocument form and keeps derived values in step
 * with what the user types. Each control is created by a Lazy factory on the first read of its
 * public property and is bound to one item of the document's Header or Goods. Value-change
 * handlers then edit the bound document. The 01 and 02 checkbox pairs act as exclusive choices,
 * the Pre_ and Col_ charge fields recompute the totals through the header's SumAll methods, and
 * the GetGoods* factories mark goods sums for recalculation. Only the two-argument constructor
 * sets up the factories, so it must run before any control property is read.
 */
using System;
using System.Drawing;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Customs.AirWay
{
    /// <summary>
    /// Form controller for AirDocument. Almost all state sits in Lazy fields, so building the
    /// controller creates no controls; each control is built on first access and the same instance
    /// is reused after that.
    /// </summary>
    public class AirDocumentUiModelController : MuitineDocumentUiModelController<AirDocument>
    {
        /// <summary>
        /// The three AirNr boxes split one number into parts of 3, 3 and 8 characters, with their
        /// MaxLength set in the constructor.
        /// </summary>
        private readonly Lazy<IUiControl> airNr1TextBox;

        private readonly Lazy<IUiControl> airNr2TextBox;

        private readonly Lazy<IUiControl> airNr3TextBox;

        /// <summary>
        /// Company groups hold several controls for one party item and are refreshed as a unit in
        /// UpdateScreenElements.
        /// </summary>
        private readonly Lazy<CompanyInputControls<AirDocument>> awiPavControls;

        private readonly Lazy<CompanyInputControls<AirDocument>> sntPavControls;

        private readonly Lazy<IUiControl> sntSnumTextBox;

        private readonly Lazy<IUiControl> gavSnumTextBox;

        /// <summary>
        /// Despite its name, the constructor builds this group from Header.GavPav.
        /// </summary>
        private readonly Lazy<CompanyInputControls<AirDocument>> orgPavControls;

        private readonly Lazy<IUiControl> vezPav1TextBox;

        private readonly Lazy<IUiControl> vezPav2TextBox;

        private readonly Lazy<IUiControl> vezAkodTextBox;

        private readonly Lazy<IUiControl> vezSnumTextBox;

        private readonly Lazy<IUiControl> isvUostTextBox;

        private readonly Lazy<IUiControl> accInf1TextBox;

        private readonly Lazy<IUiControl> accInf2TextBox;

        private readonly Lazy<IUiControl> accInf3TextBox;

        private readonly Lazy<IUiControl> accInf4TextBox;

        private readonly Lazy<IUiControl> accInf5TextBox;

        private readonly Lazy<IUiControl> isvTo1TextBox;

        private readonly Lazy<IUiControl> pirmVezTextBox;

        private readonly Lazy<IUiControl> isvTo2TextBox;

        private readonly Lazy<IUiControl> isvBy2TextBox;

        private readonly Lazy<IUiControl> isvTo3TextBox;

        private readonly Lazy<IUiControl> isvBy3TextBox;

        private readonly Lazy<IUiControl> valKodTextBox;

        private readonly Lazy<IUiControl> carrValTextBox;

        private readonly Lazy<IUiControl> custValTextBox;

        private readonly Lazy<IUiControl> chgsKodTextBox;

        /// <summary>
        /// These four checkboxes form two exclusive pairs, 011/012 and 021/022, and their handlers
        /// write the chosen side into Val_01 or Val_02.
        /// </summary>
        private readonly Lazy<IUiControl> chk011CheckBox;

        private readonly Lazy<IUiControl> chk012CheckBox;

        private readonly Lazy<IUiControl> chk021CheckBox;

        private readonly Lazy<IUiControl> chk022CheckBox;

        private readonly Lazy<IUiControl> draudimTextBox;

        private readonly Lazy<IUiControl> paskUosTextBox;

        private readonly Lazy<IUiControl> flDt1TextBox;

        private readonly Lazy<IUiControl> flDt2TextBox;

        private readonly Lazy<IUiControl> hndSciTextBox;

        private readonly Lazy<IUiControl> hndInf1TextBox;

        private readonly Lazy<IUiControl> hndInf2TextBox;

        private readonly Lazy<IUiControl> hndInf3TextBox;

        private readonly Lazy<IUiControl> hndInf4TextBox;

        private readonly Lazy<IUiControl> piecesTextBox;

        private readonly Lazy<IUiControl> grossTextBox;

        private readonly Lazy<IUiControl> totalTextBox;

        /// <summary>
        /// Charge fields come in Pre_ and Col_ pairs. The Pre_ boxes trigger SumAllPreChanged and
        /// the Col_ boxes trigger SumAllChanged.
        /// </summary>
        private readonly Lazy<IUiControl> preWeiTextBox;

        private readonly Lazy<IUiControl> colWeiTextBox;

        private readonly Lazy<IUiControl> preValTextBox;

        private readonly Lazy<IUiControl> colValTextBox;

        private readonly Lazy<IUiControl> preTaxTextBox;

        private readonly Lazy<IUiControl> colTaxTextBox;

        private readonly Lazy<IUiControl> preTageTextBox;

        private readonly Lazy<IUiControl> colTageTextBox;

        private readonly Lazy<IUiControl> preTcarTextBox;

        private readonly Lazy<IUiControl> colTcarTextBox;

        private readonly Lazy<IUiControl> preTextBox;

        private readonly Lazy<IUiControl> colTextBox;

        /// <summary>
        /// The two total boxes are read-only in effect from this class's point of view: the
        /// handlers refresh them after a recompute rather than the user typing into them.
        /// </summary>
        private readonly Lazy<IUiControl> totPrecTextBox;

        private readonly Lazy<IUiControl> totColTextBox;

        private readonly Lazy<IUiControl> cconRatTextBox;

        private readonly Lazy<IUiControl> cccdcurTextBox;

        private readonly Lazy<IUiControl> chadestTextBox;

        private readonly Lazy<IUiControl> othCha1TextBox;

        private readonly Lazy<IUiControl> othCha2TextBox;

        private readonly Lazy<IUiControl> othCha3TextBox;

        private readonly Lazy<IUiControl> othCha4TextBox;

        private readonly Lazy<IUiControl> sigShipTextBox;

        private readonly Lazy<IUiControl> dtCarrTextBox;

        private readonly Lazy<IUiControl> plCarrTextBox;

        private readonly Lazy<IUiControl> sigCarrTextBox;

        private readonly Lazy<IUiControl> totClchTextBox;

        /// <summary>
        /// Each property forces its Lazy factory on first read, so reading a property for the first
        /// time creates the control and wires its handlers. If the parameterless constructor was
        /// used, the backing field is null and the read throws NullReferenceException.
        /// </summary>
        public IUiControl AirNr1TextBox => this.airNr1TextBox.Value;

        public IUiControl AirNr2TextBox => this.airNr2TextBox.Value;

        public IUiControl AirNr3TextBox => this.airNr3TextBox.Value;

        public CompanyInputControls<AirDocument> AwiPavControls => this.awiPavControls.Value;

        public CompanyInputControls<AirDocument> SntPavControls => this.sntPavControls.Value;

        public IUiControl SntSnumTextBox => this.sntSnumTextBox.Value;

        public IUiControl GavSnumTextBox => this.gavSnumTextBox.Value;

        public CompanyInputControls<AirDocument> OrgPavControls => this.orgPavControls.Value;

        public IUiControl VezPav1TextBox => this.vezPav1TextBox.Value;

        public IUiControl VezPav2TextBox => this.vezPav2TextBox.Value;

        public IUiControl VezAkodTextBox => this.vezAkodTextBox.Value;

        public IUiControl VezSnumTextBox => this.vezSnumTextBox.Value;

        public IUiControl IsvUostTextBox => this.isvUostTextBox.Value;

        public IUiControl AccInf1TextBox => this.accInf1TextBox.Value;

        public IUiControl AccInf2TextBox => this.accInf2TextBox.Value;

        public IUiControl AccInf3TextBox => this.accInf3TextBox.Value;

        public IUiControl AccInf4TextBox => this.accInf4TextBox.Value;

        public IUiControl AccInf5TextBox => this.accInf5TextBox.Value;

        public IUiControl IsvTo1TextBox => this.isvTo1TextBox.Value;

        public IUiControl PirmVezTextBox => this.pirmVezTextBox.Value;

        public IUiControl IsvTo2TextBox => this.isvTo2TextBox.Value;

        public IUiControl IsvBy2TextBox => this.isvBy2TextBox.Value;

        public IUiControl IsvTo3TextBox => this.isvTo3TextBox.Value;

        public IUiControl IsvBy3TextBox => this.isvBy3TextBox.Value;

        public IUiControl ValKodTextBox => this.valKodTextBox.Value;

        public IUiControl CarrValTextBox => this.carrValTextBox.Value;

        public IUiControl CustValTextBox => this.custValTextBox.Value;

        public IUiControl ChgsKodTextBox => this.chgsKodTextBox.Value;

        public IUiControl Chk011CheckBox => this.chk011CheckBox.Value;

        public IUiControl Chk012CheckBox => this.chk012CheckBox.Value;

        public IUiControl Chk021CheckBox => this.chk021CheckBox.Value;

        public IUiControl Chk022CheckBox => this.chk022CheckBox.Value;

        public IUiControl DraudimTextBox => this.draudimTextBox.Value;

        public IUiControl PaskUosTextBox => this.paskUosTextBox.Value;

        public IUiControl FlDt1TextBox => this.flDt1TextBox.Value;

        public IUiControl FlDt2TextBox => this.flDt2TextBox.Value;

        public IUiControl HndSciTextBox => this.hndSciTextBox.Value;

        public IUiControl HndInf1TextBox => this.hndInf1TextBox.Value;

        public IUiControl HndInf2TextBox => this.hndInf2TextBox.Value;

        public IUiControl HndInf3TextBox => this.hndInf3TextBox.Value;

        public IUiControl HndInf4TextBox => this.hndInf4TextBox.Value;

        public IUiControl PiecesTextBox => this.piecesTextBox.Value;

        public IUiControl GrossTextBox => this.grossTextBox.Value;

        public IUiControl TotalTextBox => this.totalTextBox.Value;

        public IUiControl PreWeiTextBox => this.preWeiTextBox.Value;

        public IUiControl ColWeiTextBox => this.colWeiTextBox.Value;

        public IUiControl PreValTextBox => this.preValTextBox.Value;

        public IUiControl ColValTextBox => this.colValTextBox.Value;

        public IUiControl PreTaxTextBox => this.preTaxTextBox.Value;

        public IUiControl ColTaxTextBox => this.colTaxTextBox.Value;

        public IUiControl PreTageTextBox => this.preTageTextBox.Value;

        public IUiControl ColTageTextBox => this.colTageTextBox.Value;

        public IUiControl PreTcarTextBox => this.preTcarTextBox.Value;

        public IUiControl ColTcarTextBox => this.colTcarTextBox.Value;

        public IUiControl PreTextBox => this.preTextBox.Value;

        public IUiControl ColTextBox => this.colTextBox.Value;

        public IUiControl TotPrecTextBox => this.totPrecTextBox.Value;

        public IUiControl TotColTextBox => this.totColTextBox.Value;

        public IUiControl CconRatTextBox => this.cconRatTextBox.Value;

        public IUiControl CccdcurTextBox => this.cccdcurTextBox.Value;

        public IUiControl ChadestTextBox => this.chadestTextBox.Value;

        public IUiControl OthCha1TextBox => this.othCha1TextBox.Value;

        public IUiControl OthCha2TextBox => this.othCha2TextBox.Value;

        public IUiControl OthCha3TextBox => this.othCha3TextBox.Value;

        public IUiControl OthCha4TextBox => this.othCha4TextBox.Value;

        public IUiControl SigShipTextBox => this.sigShipTextBox.Value;

        public IUiControl DtCarrTextBox => this.dtCarrTextBox.Value;

        public IUiControl PlCarrTextBox => this.plCarrTextBox.Value;

        public IUiControl SigCarrTextBox => this.sigCarrTextBox.Value;

        public IUiControl TotClchTextBox => this.totClchTextBox.Value;

        /// <summary>
        /// Sets none of the Lazy fields and calls the base default constructor. Every control
        /// property therefore throws if read on an instance built this way.
        /// </summary>
        public AirDocumentUiModelController()
        {
        }

        /// <summary>
        /// Only stores factories. No control exists until its property is read, and each factory
        /// captures air and this, so controls always bind to the document passed here.
        /// </summary>
        public AirDocumentUiModelController(Factory factory, IOrmDataRow dataSource)
            : base(factory, dataSource)
        {
            // The as cast gives null when dataSource is not an AirDocument. Nothing fails here,
            // but the first property read then throws inside its factory when it touches
            // air.Header.
            var air = dataSource as AirDocument;
            this.airNr1TextBox = new Lazy<IUiControl>(
                () =>
                    {
                        // An upper-case box with label width 10 and row length 20. MaxLength 3
                        // caps the first part, so for example typing "abcd" keeps at most three
                        // characters, stored in upper case.
                        var textBox = GetDocumentUpperCaseTextBox(air.Header.Air_Nr1, 10, 20);

                        textBox.MaxLength = 3;

                        return textBox;
                    });
            this.airNr2TextBox = new Lazy<IUiControl>(
                () =>
                    {
                        var textBox = GetDocumentUpperCaseTextBox(air.Header.Air_Nr2, 10, 20);

                        textBox.MaxLength = 3;

                        return textBox;
                    });
            this.airNr3TextBox = new Lazy<IUiControl>(
                () =>
                    {
                        // The third part gets a wider row of 50 and a MaxLength of 8, since it is
                        // longer than the first two 3-character parts.
                        var textBox = GetDocumentUpperCaseTextBox(air.Header.Air_Nr3, 10, 50);

                        textBox.MaxLength = 8;

                        return textBox;
                    });
            // Snt_Snum uses the plain text box, while Gav_Snum just below uses the display-length
            // variant.
            this.sntSnumTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(air.Header.Snt_Snum));
            // Each company group gets this controller, so its inner controls are built through the
            // same factory methods and document as the rest of the form.
            this.awiPavControls = new Lazy<CompanyInputControls<AirDocument>>(
                () =>
                    {
                        var airawiPavControls = new CompanyInputControls<AirDocument>(air.Header.AwiPav, this);
                        return airawiPavControls;
                    });
            this.sntPavControls = new Lazy<CompanyInputControls<AirDocument>>(
                () =>
                    {
                        var airSntPavControls = new CompanyInputControls<AirDocument>(air.Header.SntPav, this);
                        return airSntPavControls;
                    });

            this.gavSnumTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Gav_Snum));

            // The field and property are named OrgPav, but the item bound is Header.GavPav.
            this.orgPavControls = new Lazy<CompanyInputControls<AirDocument>>(
                () =>
                    {
                        var airGavPavControls = new CompanyInputControls<AirDocument>(air.Header.GavPav, this);
                        return airGavPavControls;
                    });

            // Free-text header items use the display-length text box. VezPav, AccInf, HndInf and
            // OthCha are sub-objects whose numbered items each get their own box.
            this.vezPav1TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.VezPav.VezPav1));
            this.vezPav2TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.VezPav.VezPav2));
            this.vezAkodTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Vez_Akod));
            this.vezSnumTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Vez_Snum));
            this.isvUostTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Isv_Uost));
            this.accInf1TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.AccInf.Acc_Inf1));
            this.accInf2TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.AccInf.Acc_Inf2));
            this.accInf3TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.AccInf.Acc_Inf3));
            this.accInf4TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.AccInf.Acc_Inf4));
            this.accInf5TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.AccInf.Acc_Inf5));
            // The Isv_To and Isv_By items use the plain text box factory rather than the
            // display-length one.
            this.isvTo1TextBox = new Lazy<IUiControl>(() => this.GetDocumentTextBox(air.Header.Isv_To1));
            this.pirmVezTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Pirm_Vez));
            this.isvTo2TextBox = new Lazy<IUiControl>(() => this.GetDocumentTextBox(air.Header.Isv_To2));
            this.isvBy2TextBox = new Lazy<IUiControl>(() => this.GetDocumentTextBox(air.Header.Isv_By2));
            this.isvTo3TextBox = new Lazy<IUiControl>(() => this.GetDocumentTextBox(air.Header.Isv_To3));
            this.isvBy3TextBox = new Lazy<IUiControl>(() => this.GetDocumentTextBox(air.Header.Isv_By3));
            // ValKod and ChgsKod are shown as pickers rather than free text.
            this.valKodTextBox = new Lazy<IUiControl>(() => GetDocumentPicker(air.Header.ValKod));
            this.chgsKodTextBox = new Lazy<IUiControl>(() => GetDocumentPicker(air.Header.ChgsKod));
            // Each checkbox is bound to its Val_ item, hooked to its pair handler, and put into
            // the tab order. The handler runs on every value change and checks the new value
            // itself.
            this.chk011CheckBox = new Lazy<IUiControl>(() =>
            {
                var checkBox = GetDocumentCheckBox(air.Header.Val_011, 10, 50);
                checkBox.ValueChangedEvent += args => Control_ValueChanged011(args);
                checkBox.TabStop = true;
                return checkBox;
            });
            this.chk012CheckBox = new Lazy<IUiControl>(() =>
            {
                var checkBox = GetDocumentCheckBox(air.Header.Val_012, 10, 50);
                checkBox.ValueChangedEvent += args => Control_ValueChanged012(args);
                checkBox.TabStop = true;
                return checkBox;
            });
            this.chk021CheckBox = new Lazy<IUiControl>(() =>
            {
                var checkBox = GetDocumentCheckBox(air.Header.Val_021, 10, 50);
                checkBox.ValueChangedEvent += args => Control_ValueChanged021(args);
                checkBox.TabStop = true;
                return checkBox;
            });
            this.chk022CheckBox = new Lazy<IUiControl>(() =>
            {
                var checkBox = GetDocumentCheckBox(air.Header.Val_022, 10, 50);
                checkBox.ValueChangedEvent += args => Control_ValueChanged022(args);
                checkBox.TabStop = true;
                return checkBox;
            });
            this.carrValTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Carr_Val));
            this.custValTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Cust_Val));
            this.draudimTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Draudim));
            this.paskUosTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Pask_Uos));
            this.flDt1TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Fl_Dt1));
            this.flDt2TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Fl_Dt2));
            this.hndInf1TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.HndInf.Hnd_Inf1));
            this.hndInf2TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.HndInf.Hnd_Inf2));
            this.hndInf3TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.HndInf.Hnd_Inf3));
            this.hndInf4TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.HndInf.Hnd_Inf4));
            this.hndSciTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Hnd_Sci));
            // Pieces and gross are view-only inline boxes over the Goods sums Vt_NrSum and
            // BSvorisSum. GetGoodsIntegerBox and GetGoodsNumberBox mark those sums for update when
            // a goods line changes.
            this.piecesTextBox = new Lazy<IUiControl>(() => this.GetDocumentViewTextBox(air.Goods.Vt_NrSum, 10, 54, inlineForm: true));
            this.grossTextBox = new Lazy<IUiControl>(() => this.GetDocumentViewTextBox(air.Goods.BSvorisSum, 10, 54, inlineForm: true));
            // Shows Goods.Total. The handler added by GetGoodsVisoTextBox writes a fresh value
            // into this box whenever a goods Viso item changes.
            this.totalTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(air.Goods.Total, labelWidth: 10, rowLenght: 54));
            // Every charge box follows the same steps: build the box, subscribe the recompute
            // handler, set BindValue to the same header item, and set TabStop. Only the handler
            // and the TabStop value differ between them.
            this.preWeiTextBox = new Lazy<IUiControl>(
                () =>
                {
                    // Pre_Wei and Col_Wei use the general text box factory, while the other charge
                    // fields use the number text box.
                    var textBox = GetDocumentTextBox(air.Header.Pre_Wei, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllPreChanged(args);
                    textBox.BindValue = air.Header.Pre_Wei;
                    textBox.TabStop = true;
                    return textBox;
                });
            this.colWeiTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentTextBox(air.Header.Col_Wei, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllChanged(args);
                    textBox.BindValue = air.Header.Col_Wei;
                    textBox.TabStop = true;
                    return textBox;
                });
            this.preValTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Pre_Val, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllPreChanged(args);
                    textBox.BindValue = air.Header.Pre_Val;
                    textBox.TabStop = true;
                    return textBox;
                });
            this.colValTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Col_Val, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllChanged(args);
                    textBox.BindValue = air.Header.Col_Val;
                    textBox.TabStop = true;
                    return textBox;
                });
            this.preTaxTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Pre_Tax, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllPreChanged(args);
                    textBox.BindValue = air.Header.Pre_Tax;
                    textBox.TabStop = true;
                    return textBox;
                });
            this.colTaxTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Col_Tax, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllChanged(args);
                    textBox.BindValue = air.Header.Col_Tax;
                    textBox.TabStop = true;
                    return textBox;
                });
            this.preTageTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Pre_Tage, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllPreChanged(args);
                    textBox.BindValue = air.Header.Pre_Tage;
                    textBox.TabStop = true;
                    return textBox;
                });
            this.colTageTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Col_Tage, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllChanged(args);
                    textBox.BindValue = air.Header.Col_Tage;
                    textBox.TabStop = true;
                    return textBox;
                });
            this.preTcarTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Pre_Tcar, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllPreChanged(args);
                    textBox.BindValue = air.Header.Pre_Tcar;
                    textBox.TabStop = true;
                    return textBox;
                });
            this.colTcarTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Col_Tcar, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllChanged(args);
                    textBox.BindValue = air.Header.Col_Tcar;
                    textBox.TabStop = true;
                    return textBox;
                });
            // Unlike the other Pre_ boxes, this one does not set TabStop, so it keeps whatever the
            // factory set.
            this.preTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Pre, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllPreChanged(args);
                    textBox.BindValue = air.Header.Pre;
                    return textBox;
                });
            // Col is the only charge box taken out of the tab order on purpose.
            this.colTextBox = new Lazy<IUiControl>(
                () =>
                {
                    var textBox = GetDocumentNumberTextBox(air.Header.Col, labelWidth: 10, rowLenght: 50);
                    textBox.ValueChangedEvent += args => SumAllChanged(args);
                    textBox.BindValue = air.Header.Col;
                    textBox.TabStop = false;
                    return textBox;
                });
            // The total-prepaid and total-collect boxes are refreshed through UpdateControl by the
            // two SumAll handlers after each recompute.
            this.totPrecTextBox = new Lazy<IUiControl>(() => this.GetDocumentTextBox(air.Header.Tot_Prec));
            this.totColTextBox = new Lazy<IUiControl>(() => this.GetDocumentTextBox(air.Header.Tot_Col));
            this.cconRatTextBox = new Lazy<IUiControl>(() => this.GetDocumentNumberTextBox(air.Header.Ccon_Rat));
            this.cccdcurTextBox = new Lazy<IUiControl>(() => this.GetDocumentNumberTextBox(air.Header.Ccc_Dcur));
            this.chadestTextBox = new Lazy<IUiControl>(() => this.GetDocumentNumberTextBox(air.Header.Cha_Dest));
            this.othCha1TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.OthCha.Oth_Cha1));
            this.othCha2TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.OthCha.Oth_Cha2));
            this.othCha3TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.OthCha.Oth_Cha3));
            this.othCha4TextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.OthCha.Oth_Cha4));
            this.sigShipTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Sig_Ship));
            // Dt_Carr is the only date box on the form. The two zero arguments take the places
            // that the other factories use for label width and row length.
            this.dtCarrTextBox = new Lazy<IUiControl>(() => this.GetDocumentDateBox(air.Header.Dt_Carr, 0, 0));
            this.plCarrTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Pl_Carr));
            this.sigCarrTextBox = new Lazy<IUiControl>(() => this.GetDocumentDisplayLengthTextBox(air.Header.Sig_Carr));
            this.totClchTextBox = new Lazy<IUiControl>(() => this.GetDocumentNumberTextBox(air.Header.Tot_Clch));

        }



        /// <summary>
        /// Applies only when 011 becomes 1. It records choice 1 in Val_01 and clears 012. For
        /// example, with 012 checked and Val_01 at 2, checking 011 gives Val_01 = 1 and 012 = 0.
        /// Unchecking 011 changes nothing, so Val_01 keeps its last choice.
        /// </summary>
        private void Control_ValueChanged011(object sender)
        {
            if (this.dataSource.Header.Val_011.Value == 1)
            {
                this.dataSource.Header.Val_01.Value = 1;
                this.dataSource.Header.Val_012.Value = 0;
            }
        }

        /// <summary>
        /// Mirror of the 011 handler: when 012 becomes 1, Val_01 becomes 2 and 011 is cleared.
        /// </summary>
        private void Control_ValueChanged012(object sender)
        {
            if (this.dataSource.Header.Val_012.Value == 1)
            {
                this.dataSource.Header.Val_01.Value = 2;
                this.dataSource.Header.Val_011.Value = 0;
            }
        }

        /// <summary>
        /// Same rule for the second pair: checking 021 sets Val_02 to 1 and clears 022.
        /// </summary>
        private void Control_ValueChanged021(object sender)
        {
            if (this.dataSource.Header.Val_021.Value == 1)
            {
                this.dataSource.Header.Val_02.Value = 1;
                this.dataSource.Header.Val_022.Value = 0;
            }
        }

        /// <summary>
        /// Checking 022 sets Val_02 to 2 and clears 021. Unchecking leaves Val_02 as it was.
        /// </summary>
        private void Control_ValueChanged022(object sender)
        {
            if (this.dataSource.Header.Val_022.Value == 1)
            {
                this.dataSource.Header.Val_02.Value = 2;
                this.dataSource.Header.Val_021.Value = 0;
            }
        }

        /// <summary>
        /// Runs after a Col_ field changes. It recomputes through SumAllCol and then refreshes only
        /// the total-collect box; the total-prepaid box is left as it is.
        /// </summary>
        private void SumAllChanged(object sender)
        {
            this.DataSource.Header.SumAllCol();
            this.TotColTextBox.UpdateControl();
        }

        /// <summary>
        /// Runs after any prepaid-side charge field changes. It recomputes through SumAllPreCol and
        /// then refreshes the total-collect and total-prepaid controls. It also writes the
        /// weight-charge fields back into their text boxes, because the recompute can change
        /// Pre_Wei and Col_Wei.
        /// </summary>
        private void SumAllPreChanged(object sender)
        {
            this.DataSource.Header.SumAllPreCol();
            this.TotColTextBox.UpdateControl();
            this.TotPrecTextBox.UpdateControl();
            // Assigning Text reads the PreWei and ColWei properties, so these boxes are created
            // here if they did not exist yet.
            this.PreWeiTextBox.Text = this.dataSource.Header.Pre_Wei;
            this.ColWeiTextBox.Text = this.dataSource.Header.Col_Wei;
        }

        /// <summary>
        /// Builds a display-length goods box with label width 10 and the given row length, then
        /// switches it to a 10-point generic sans-serif font.
        /// </summary>
        public IUiControl GetGoodsTextBox(IDocument dataSources, int wigth)
        {
            var textBox = this.GetDocumentDisplayLengthTextBox(dataSources, labelWidth: 10, rowLenght: wigth);
            textBox.Font = new Font(FontFamily.GenericSansSerif, 10);

            return textBox;
        }

        /// <summary>
        /// dataSources must be a DocumentItem&lt;string&gt;, since the as cast yields null for
        /// anything else and the += then throws. Each call adds one more handler to the item, so
        /// building a box twice for the same item runs the handler twice per change.
        /// </summary>
        public IUiControl GetGoodsVisoTextBox(IDocument dataSources, int wigth)
        {
            var documentItem = dataSources as DocumentItem<string>;
            documentItem.ValueChangedBeforeValidation +=
                (sender, e) =>
                    {
                        // Both sums are flagged before Total.Value is read on the next line, so
                        // that read comes after VisoSum and Total have been marked for update.
                        this.dataSource.Goods.VisoSum.MustUpdate = true;
                        this.dataSource.Goods.Total.MustUpdate = true;
                        this.TotalTextBox.Text = this.dataSource.Goods.Total.Value;
                    };

            var textBox = GetDocumentTextBox(dataSources, labelWidth: 10, rowLenght: 0);

            return textBox;
        }

        /// <summary>
        /// dataSources must be a DocumentItem&lt;decimal&gt;. A change to the item flags
        /// Goods.Vt_NrSum, the sum shown in the pieces box, and then builds an integer text box
        /// with the given row length.
        /// </summary>
        public IUiControl GetGoodsIntegerBox(IDocument dataSources, int wigth)
        {
            var documentItem = dataSources as DocumentItem<decimal>;
            documentItem.ValueChangedBeforeValidation +=
                (sender, e) =>
                    {
                        this.dataSource.Goods.Vt_NrSum.MustUpdate = true;
                    };

            var textBox = this.GetDocumentIntegerTextBox(dataSources, labelWidth: 10, rowLenght: wigth);

            return textBox;
        }

        /// <summary>
        /// dataSources must be a DocumentItem&lt;decimal&gt;. A change flags Goods.BSvorisSum, the
        /// sum shown in the gross box, and the control itself is a number text box sized by wigth.
        /// </summary>
        public IUiControl GetGoodsNumberBox(IDocument dataSources, int size, int wigth)
        {
            var documentItem = dataSources as DocumentItem<decimal>;
            documentItem.ValueChangedBeforeValidation +=
                (sender, e) =>
                    {
                        this.dataSource.Goods.BSvorisSum.MustUpdate = true;
                    };

            var textBox = this.GetDocumentNumberTextBox(dataSources, labelWidth: 10, rowLenght: wigth);

            return textBox;
        }

        /// <summary>
        /// After the base refresh, the AwiPav, SntPav and GavPav party groups are updated
        /// explicitly.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // Reading these three properties creates the company groups if no earlier code has
            // created them, so this refresh may also be where they are first built.
            this.AwiPavControls.UpdateScreenElements();
            this.SntPavControls.UpdateScreenElements();
            this.OrgPavControls.UpdateScreenElements();

        }
    }
}
