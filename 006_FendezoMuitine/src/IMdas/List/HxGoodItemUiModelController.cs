/*
 * Edit controller for one goods item of a customs document. It offers lazily built input controls
 * bound to the item's fields, such as commodity code, masses, procedures, values and currencies,
 * and owns child controllers for previous, supporting and transport documents, additional
 * information, authorisations, packaging and tax base data. InitializeControls must run first: it
 * assigns every Lazy and creates the child controllers. The commodity code box and its link both
 * open a code picker through ShowKpnForm, which then refreshes the description and the tax base
 * unit and quantity.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Core.Application;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Fendezo.Muitine.IMdas.Document;
using static Fendezo.Muitine.IMdas.Document.GoodsFriendlyNameUiModelController;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.IMdas.List
{
    public class HxGoodItemUiModelController : HxDocumentGroupUiModelController<GoodsItemGroup>
    {
        /// <summary>
        /// Each control field is a Lazy, so its control is built on the first read of its property;
        /// reading a property before InitializeControls has assigned the Lazy throws a
        /// NullReferenceException.
        /// </summary>
        private Lazy<IUiControl> goodsItemNumberTextBox;
        public IUiControl GoodsItemNumberTextBox
        {
            get { return goodsItemNumberTextBox.Value; }
        }

        private Lazy<IUiBindableControl> codeTextBox;
        public IUiBindableControl CodeTextBox
        {
            get { return codeTextBox.Value; }
        }

        private Lazy<IUiControl> kodasLink;
        public IUiControl KodasLink
        {
            get { return kodasLink.Value; }
        }

        private Lazy<IUiBindableControl> countryOfOrigin;
        public IUiBindableControl CountryOfOriginPicker
        {
            get { return countryOfOrigin.Value; }
        }
        private Lazy<IUiBindableControl> netMassTextBox;
        public IUiBindableControl NetMassTextBox
        {
            get { return netMassTextBox.Value; }
        }
        private Lazy<IUiBindableControl> grossMassTextBox;
        public IUiBindableControl GrossMassTextBox
        {
            get { return grossMassTextBox.Value; }
        }
        private Lazy<IUiBindableControl> descriptionOfGoodsTextBox;
        public IUiBindableControl DescriptionOfGoodsTextBox
        {
            get { return descriptionOfGoodsTextBox.Value; }
        }
        private Lazy<IUiControl> procedure1TextBox;
        public IUiControl Procedure1TextBox
        {
            get { return procedure1TextBox.Value; }
        }
        private Lazy<IUiControl> procedure2TextBox;
        public IUiControl Procedure2TextBox
        {
            get { return procedure2TextBox.Value; }
        }
        private Lazy<IUiControl> procedureAdd1TextBox;
        public IUiControl ProcedureAdd1TextBox
        {
            get { return procedureAdd1TextBox.Value; }
        }
        private Lazy<IUiControl> procedureAdd2TextBox;
        public IUiControl ProcedureAdd2TextBox
        {
            get { return procedureAdd2TextBox.Value; }
        }
        private Lazy<IUiControl> intrinsicTextBox;
        public IUiControl IntrinsicTextBox
        {
            get { return intrinsicTextBox.Value; }
        }
        private Lazy<IUiControl> currencyPicker;
        public IUiControl CurrencyPicker
        {
            get { return currencyPicker.Value; }
        }
        private Lazy<IUiControl> unitsTextBox;
        public IUiControl UnitsTextBox
        {
            get { return unitsTextBox.Value; }
        }
        private Lazy<IUiBindableControl> referenceNumberUCRTextBox;
        public IUiBindableControl ReferenceNumberUCRTextBox
        {
            get { return referenceNumberUCRTextBox.Value; }
        }
        private Lazy<IUiBindableControl> typeOfGoodsPicker;
        public IUiBindableControl TypeOfGoodsPicker
        {
            get { return typeOfGoodsPicker.Value; }
        }
        private Lazy<IUiBindableControl> postalValueAmountTextBox;
        public IUiBindableControl PostalValueAmountTextBox
        {
            get { return postalValueAmountTextBox.Value; }
        }
        private Lazy<IUiBindableControl> postalValueCurrencyPicker;
        public IUiBindableControl PostalValueCurrencyPicker
        {
            get { return postalValueCurrencyPicker.Value; }
        }
        private Lazy<IUiControl> costsAmountTextBox;
        public IUiControl CostsAmountTextBox
        {
            get { return costsAmountTextBox.Value; }
        }
        private Lazy<IUiControl> costsCurrencyPicker;
        public IUiControl CostsCurrencyPicker
        {
            get { return costsCurrencyPicker.Value; }
        }

        /// <summary>
        /// These child controllers stay null until InitializeControls creates them.
        /// </summary>
        public DocumentInfoGroupUiModelController<DocumentInfoGroup> PreviousDocumentController { get; private set; }
        public AdditionalInformationUiModelController<AdditionalInformationGroup> AdditionalInformationController { get; private set; }
        public PackagingUiModelController PackagingController { get; private set; }
        public DocumentInfoGroupUiModelController<DocumentInfoGroup> SupportingDocumentController { get; private set; }
        public DocumentInfoGroupUiModelController<TransportDocumentInfoGroup> TransportDocumentController { get; private set; }
        public AuthorisationUiModelController AuthorisationController { get; private set; }
        public TaxBaseInfoGroupUiModelController TaxBaseInfoController { get; private set; }


        public HxGoodItemUiModelController() { }
        public HxGoodItemUiModelController(Factory factory, GoodsItemGroup dataSource) : base(factory, dataSource)
        {

        }
        protected override void InitializeControls()
        {

            // Base initialization runs first, since the lambdas below and the child controllers
            // use dataSource and Factory from the base.
            base.InitializeControls();

            goodsItemNumberTextBox = new Lazy<IUiControl>(() =>
            {
                return GetDocumentViewTextBox(dataSource.goodsItemNumber);
            });

            codeTextBox = new Lazy<IUiBindableControl>(() =>
            {
                // Transit documents get the eight-digit mask 9999.99.99; every other kind gets the
                // six-digit 9999.99.
                var textBox = GetDocumentFormattedTextBox(dataSource.CommodityCode.calculateKpnCode, dataSource.DocumentKind == MuitineDocumentType.TransitMuitinePravaziavimoDeklaracija ? "9999.99.99" : "9999.99");
                // The key-up handler for F3 is attached only when a box was created.
                if (textBox != null)
                    textBox.KeyUpped += KpnCodeKeyPressed;

                return textBox;
            });

            kodasLink = new Lazy<IUiControl>(() =>
            {

                // With _prb_flg equal to 1 the link opens the box picker, otherwise the
                // nomenclature picker; the link passes itself as sender so the picker area comes
                // from the link's position.
                var uiControl = GetClassificationLink(() => ShowKpnForm(KodasLink, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.Box : KpnPickerType.Nomenclature));
                return uiControl;
            });

            descriptionOfGoodsTextBox = new Lazy<IUiBindableControl>(() =>
            {
                // The two numbers are passed on to GetDocumentEditBox; the result is cast to a
                // bindable text box so its text-box options can be set.
                var box = GetDocumentEditBox(dataSource.descriptionOfGoods, 0, 400) as IUiBindableTextBox;

                box.SetNextFocusOnEnter = true;
                box.ShowScrollOnOverflow = false;

                return box;
            });

            procedure1TextBox = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.Procedure.requestedProcedure));
            procedure2TextBox = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.Procedure.previousProcedure));

            // First and Second are the item's two additional procedure slots, each with its own
            // picker.
            procedureAdd1TextBox = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.AdditionalProcedure.First.additionalProcedure));
            procedureAdd2TextBox = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.AdditionalProcedure.Second.additionalProcedure));
            grossMassTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.grossMass));
            netMassTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.netMass));
            intrinsicTextBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.IntrinsicValue.amount));
            currencyPicker = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.IntrinsicValue.currency));
            unitsTextBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.supplementaryUnits));
            countryOfOrigin = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.countryOfOrigin));
            // Unlike the controls, these child controllers are created at once, each over the
            // matching sub-collection of the item; the four list controllers also get a localized
            // caption.
            PreviousDocumentController = new DocumentInfoGroupUiModelController<DocumentInfoGroup>(Factory, dataSource.PreviousDocument, Fendezo.Klevas.Lang.GetString("AnkstesniuDokSarasas"));
            AdditionalInformationController = new AdditionalInformationUiModelController<AdditionalInformationGroup>(Factory, dataSource.AdditionalInformation, Fendezo.Klevas.Lang.GetString("PapInfoSarasas"));
            SupportingDocumentController = new DocumentInfoGroupUiModelController<DocumentInfoGroup>(Factory, dataSource.SupportingDocument, Fendezo.Klevas.Lang.GetString("PateikiamuDokSarasas"));
            TransportDocumentController = new DocumentInfoGroupUiModelController<TransportDocumentInfoGroup>(Factory, dataSource.TransportDocument, Fendezo.Klevas.Lang.GetString("TransportDocumentList"));
            AuthorisationController = new AuthorisationUiModelController(Factory, dataSource.Authorisation);
            PackagingController = new PackagingUiModelController(Factory, dataSource.Packaging);

            referenceNumberUCRTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.referenceNumberUCR));
            typeOfGoodsPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.typeOfGoods));
            // ShowKpnForm refreshes this controller's unit and quantity controls after a code
            // pick, so it has to exist before the code picker is used.
            TaxBaseInfoController = new TaxBaseInfoGroupUiModelController(Factory, dataSource.DutiesAndTaxesInfo);

            costsAmountTextBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.TransportCostsToDestination.amount));
            // Both currency pickers receive the same extra arguments, 9 and 80, which are passed
            // on to GetDocumentPicker.
            costsCurrencyPicker = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.TransportCostsToDestination.currency, 9, 80));

            postalValueAmountTextBox = new Lazy<IUiBindableControl>(() => GetDocumentNumberTextBox(dataSource.PostalValue.amount));
            postalValueCurrencyPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.PostalValue.currency, 9, 80));


        }

        /// <summary>
        /// Plain F3 opens the picker chosen by _prb_flg, and Ctrl+F3 opens the other one. For
        /// example, with _prb_flg at 1, F3 opens the box picker and Ctrl+F3 the nomenclature
        /// picker. Other keys change nothing.
        /// </summary>
        private void KpnCodeKeyPressed(object sender, EventArgs e)
        {
            KeyPressedEventArgs key = e as KeyPressedEventArgs;

            if (key.KeyPressedChar == "F3" && !key.Control)
                ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.Box : KpnPickerType.Nomenclature);

            if (key.KeyPressedChar == "F3" && key.Control)
                ShowKpnForm(sender, MuitineApplication.Environment.CoreModule._prb_flg.Value == 1 ? KpnPickerType.Nomenclature : KpnPickerType.Box);
        }

        /// <summary>
        /// The steps run in order: the typed code is written into the data source so Validate sees
        /// it, and the picker settings are put on the code object before Validate. Afterwards the
        /// code, description, unit and quantity controls are re-read from the data source, so
        /// values set during validation appear.
        /// </summary>
        private void ShowKpnForm(object sender, KpnPickerType pickerType)
        {
            CodeTextBox.WriteBinding();

            dataSource.CommodityCode.calculateKpnCode.MustShowForm = true;
            dataSource.CommodityCode.calculateKpnCode.PickerType = pickerType;
            // If the sender is not an IUiControl, both parts fall back to default, giving an empty
            // rectangle at the origin.
            dataSource.CommodityCode.calculateKpnCode.Area = new System.Drawing.Rectangle((sender as IUiControl)?.ScreenRectangle.Location ?? default, (sender as IUiControl)?.Size ?? default);
            dataSource.CommodityCode.calculateKpnCode.Validate();
            CodeTextBox.UpdateBinding();
            DescriptionOfGoodsTextBox.UpdateBinding();
            TaxBaseInfoController.MeasurementUnitAndQualifier.UpdateBinding();
            TaxBaseInfoController.QuantityTextBox.UpdateBinding();
        }

        /// <summary>
        /// Subscribers receive the filter expression passed to OnDeleteRequest.
        /// </summary>
        public event Action<FilterExpression> DeleteRequest;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        void OnDeleteRequest(FilterExpression dataSource)
        {
            if (DeleteRequest != null)
            {
                DeleteRequest(dataSource);
            }
        }


        /// <summary>
        /// The base refresh runs first, then six of the child controllers; PackagingController is
        /// not refreshed here.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();

            PreviousDocumentController.UpdateScreenElements();
            AdditionalInformationController.UpdateScreenElements();
            TransportDocumentController.UpdateScreenElements();
            SupportingDocumentController.UpdateScreenElements();
            AuthorisationController.UpdateScreenElements();
            TaxBaseInfoController.UpdateScreenElements();
        }

    }
}
