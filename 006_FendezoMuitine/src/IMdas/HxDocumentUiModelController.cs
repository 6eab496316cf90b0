/*
 * Builds and holds the screen controls for one HxDocument customs declaration, each bound to a
 * field or sub-object of the document's Declaration tree. The constructor only registers factories
 * for most controls, so a control is created the first time its property is read. The transport,
 * previous and supporting document, additional information, guarantee and authorisation list
 * controllers are built at once instead. Selecting or changing a row in the manifest grid rebinds
 * the read-only customs data grid beside it. The state button opens a context menu whose send
 * items depend on the document's EMV record. UpdateScreenElements passes a refresh on to the
 * company and list sub-controllers and colours the state text by the record's flags.
 */
using System;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.IMdas.List;
using Fendezo.Muitine.IMdas.MessageForms;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.Messages;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Emv;

namespace Fendezo.Muitine.IMdas
{
    /// <summary>
    /// Screen controller for HxDocument declarations, built on the shared group controller that
    /// supplies the Get... control factory helpers, Factory, DataSource and the base refresh used
    /// below.
    /// </summary>
    public class HxDocumentUiModelController : HxDocumentGroupUiModelController<HxDocument>
    {
        #region englishVariables

        /// <summary>
        /// Each Lazy field below is filled by the data-source constructor with a factory that runs
        /// on the first read of the matching public property. It then returns the same control on
        /// every later read. The factories read the document captured in that constructor, so the
        /// bound data object is reached only when the control is first needed.
        /// </summary>
        private Lazy<IUiControl> preparationDateAndTimeDateBox;
        private Lazy<IUiBindableControl> customsOfficeOfExitActualPicker;
        private Lazy<IUiBindableControl> enquiryProcedureCustomsOfficeOfExitActualPicker;
        private Lazy<IUiBindableControl> modeOfTransportAtBorderPicker;
        private Lazy<IUiBindableControl> activeBorderTransportMeansTypeOfIdentificationPicker;
        private Lazy<IUiControl> activeBorderTransportMeansIdentificationTextBox;
        private Lazy<IUiBindableControl> activeBorderTransportMeansNationalityPicker;
        private Lazy<IUiControl> addFromEMVlistLink;
        private Lazy<HxCompanyInputControls> exitCarrierControls;
        private Lazy<HxCompanyInputControls> carrierControls;
        private Lazy<HxCompanyInputControls> enquiryProcedureExitCarrierControls;
        private Lazy<HxCompanyInputControls> consignmentsLocationOfGoodsControls;
        private Lazy<HxCompanyInputControls> storingLocationControls;
        private Lazy<IUiControl> contactPersonNameTextBox;
        private Lazy<IUiControl> contactPersonPhoneNumberTextBox;
        private Lazy<IUiControl> contactPersonEmailAddressTextBox;
        private Lazy<IUiSplitContainer> goodsListSplitter;
        private Lazy<IUiControl> manifestsListControl;
        private Lazy<IUiControl> customsDataOfManifestItemListControl;
        private Lazy<HxCompanyInputControls> shipmentsConsignmentsStoringLocationControls;
        private Lazy<HxCompanyInputControls> shipmentsConsignmentsLocationOfGoodsControls;
        private Lazy<IUiControl> alternativeEvidenceListControl;
        private Lazy<IUiBindableControl> enquiryProcedureInformationCodePicker;
        private Lazy<IUiControl> enquiryProcedureExitDatePicker;
        private Lazy<IUiControl> declarationTypeTextBox;
        private Lazy<IUiControl> additionalDeclarationTypePicker;
        private Lazy<IUiControl> referenceNumberUCRTextBox;
        private Lazy<IUiControl> customsOfficeOfImportPicker;
        private Lazy<IUiControl> customsOfficeOfExportPicker;
        private Lazy<IUiBindableControl> lrnTextBox;
        private Lazy<IUiControl> declarationInfoTextBox;
        private Lazy<IUiControl> answerDateDateBox;
        private Lazy<IUiBindableControl> invalidationReasonEditBox;
        private Lazy<IUiControl> iMdasStateTextBox;
        private Lazy<IUiControl> iMdasStateButton;
        private Lazy<IUiControl> preparationDateAndTimeTextBox;
        private Lazy<IUiControl> mrnTextBox;
        private Lazy<IUiBindableControl> editableMrnTextBox;
        private Lazy<IUiControl> goodsShipmentGrossMassTextBox;
        private Lazy<IUiControl> consignmentsGrossMassTextBox;
        private Lazy<IUiBindableControl> goodsCountTextBox;
        private Lazy<IUiControl> costsAmountTextBox;
        private Lazy<IUiControl> costsCurrencyPicker;
        private Lazy<IUiControl> postalChargesAmountTextBox;
        private Lazy<IUiControl> postalChargesCurrencyPicker;
        private Lazy<IUiBindableControl> locationOfGoodsTypeOfLocationPicker;
        private Lazy<IUiBindableControl> locationOfGoodsQualifierOfIdentificationPicker;
        private Lazy<IUiBindableControl> locationOfGoodsConsignmentTypeOfLocationPicker;
        private Lazy<IUiBindableControl> locationOfGoodsConsignmentQualifierOfIdentificationPicker;
        private Lazy<IUiBindableControl> storingLocationTypeOfLocationPicker;
        private Lazy<IUiBindableControl> storingLocationQualifierOfIdentificationPicker;
        private Lazy<IUiBindableControl> locationsOfGoodsEconomicTextBox;
        private Lazy<IUiBindableControl> locationsOfGoodsConsignmentEconomicTextBox;
        private Lazy<IUiBindableControl> storingLocationEconomicTextBox;
        private Lazy<IUiBindableControl> storingLocationCustomsOfficePicker;
        private Lazy<IUiBindableControl> consignmentLocationOfGoodsCustomsOfficePicker;
        private Lazy<IUiBindableControl> storingLocationAuthorizationNumberPicker;
        private Lazy<IUiBindableControl> consignmentLocationOfGoodsAuthorizationNumberPicker;
        private Lazy<IUiBindableControl> storingDeclarationCheckBox;
        private Lazy<IUiControl> arrivalNotificationDateBox;
        private Lazy<IUiControl> goodsContainer;
        private Lazy<HxCompanyInputControls> exporterControls;
        private Lazy<HxCompanyInputControls> importerControls;
        private Lazy<HxCompanyInputControls> representativeControls;
        private Lazy<HxCompanyInputControls> declarantControls;
        private Lazy<HxCompanyInputControls> personPayingControls;
        /// <summary>
        /// Assigned only inside the GoodsContainer factory; it stays null until that property has
        /// been read once.
        /// </summary>
        private HxGoodsListUiModelDescriptor goodsDescriptor;
        /// <summary>
        /// Set together with goodsDescriptor when the goods container is first built, and returned
        /// as that container.
        /// </summary>
        private IUiControl container;
        private Lazy<IUiBindableControl> fiscalPicker;
        private Lazy<IUiBindableControl> iossTextBox;
        private Lazy<IUiControl> representativeStatusPicker;
        /// <summary>
        /// Never yields null. When there is no selected manifest row, or any link in the chain is
        /// null, it returns a new empty entity on each read. That empty entity leaves the customs
        /// data grid with no rows.
        /// </summary>
        private OrmEntity<ManifestItemCustomsDataGroup> selectedManifestItemsCustomsData => currentManifestSelection?.TransportDocumentData?.CustomsData ?? new OrmEntity<ManifestItemCustomsDataGroup>();
        /// <summary>
        /// Null when the manifest list has not yet been created (ManifestListDescriptor unset),
        /// when no row is selected, or when the selected row's data is not a ManifestItemGroup.
        /// </summary>
        private ManifestItemGroup currentManifestSelection => ManifestListDescriptor?.GridContents?.SelectedRow?.Data as ManifestItemGroup;

        #endregion

        #region englishProperites

        /// <summary>
        /// Preparation date and time date box
        /// </summary>
        public IUiControl PreparationDateAndTimeDateBox => preparationDateAndTimeDateBox.Value;

        /// <summary>
        /// Actual customs office of exit picker
        /// </summary>
        public IUiBindableControl CustomsOfficeOfExitActualPicker => customsOfficeOfExitActualPicker.Value;

        /// <summary>
        /// Enquiry procedure actual customs office of exit picker
        /// </summary>
        public IUiBindableControl EnquiryProcedureCustomsOfficeOfExitActualPicker => enquiryProcedureCustomsOfficeOfExitActualPicker.Value;


        /// <summary>
        /// Mode of transport at border picker
        /// </summary>
        public IUiBindableControl ModeOfTransportAtBorderPicker => modeOfTransportAtBorderPicker.Value;

        /// <summary>
        /// Active border transport means type of identification picker
        /// </summary>
        public IUiBindableControl ActiveBorderTransportMeansTypeOfIdentificationPicker => activeBorderTransportMeansTypeOfIdentificationPicker.Value;

        /// <summary>
        /// Active border transport means identification text box
        /// </summary>
        public IUiControl ActiveBorderTransportMeansIdentificationTextBox => activeBorderTransportMeansIdentificationTextBox.Value;

        /// <summary>
        /// Active border transport means nationality picker
        /// </summary>
        public IUiBindableControl ActiveBorderTransportMeansNationalityPicker => activeBorderTransportMeansNationalityPicker.Value;

        /// <summary>
        /// Link to add a record from the EMV list
        /// </summary>
        public IUiControl AddFromEMVlistLink => addFromEMVlistLink.Value;

        /// <summary>
        /// Enquiry procedure exit carrier controls
        /// </summary>
        public HxCompanyInputControls EnquiryProcedureExitCarrierControls => enquiryProcedureExitCarrierControls.Value;

        /// <summary>
        /// Exit carrier controls
        /// </summary>
        public HxCompanyInputControls ExitCarrierControls => exitCarrierControls.Value;

        /// <summary>
        /// Carrier controls
        /// </summary>
        public HxCompanyInputControls CarrierControls => carrierControls.Value;

        /// <summary>
        /// Goods location input controls
        /// </summary>
        public HxCompanyInputControls ConsignmentsLocationOfGoodsControls => consignmentsLocationOfGoodsControls.Value;

        /// <summary>
        /// Goods storing location controls
        /// </summary>
        public HxCompanyInputControls StoringLocationControls => storingLocationControls.Value;

        /// <summary>
        /// Contact person name text box
        /// </summary>
        public IUiControl ContactPersonNameTextBox => contactPersonNameTextBox.Value;

        /// <summary>
        /// Contact person phone number text box
        /// </summary>
        public IUiControl ContactPersonPhoneNumberTextBox => contactPersonPhoneNumberTextBox.Value;

        /// <summary>
        /// Contact person email address text box
        /// </summary>
        public IUiControl ContactPersonEmailAddressTextBox => contactPersonEmailAddressTextBox.Value;

        /// <summary>
        /// Split container for manifest list and its customs data list
        /// </summary>
        public IUiSplitContainer GoodsListSplitter => goodsListSplitter.Value;

        /// <summary>
        /// Manifest list control
        /// </summary>
        public IUiControl ManifestsListControl => manifestsListControl.Value;

        /// <summary>
        /// Customs data of manifest item
        /// </summary>
        public IUiControl CustomsDataOfManifestItemListControl => customsDataOfManifestItemListControl.Value;

        /// <summary>
        /// Consignment location input controls
        /// </summary>
        public HxCompanyInputControls ShipmentsConsignmentsStoringLocationControls => shipmentsConsignmentsStoringLocationControls.Value;

        /// <summary>
        /// Consignment location input controls
        /// </summary>
        public HxCompanyInputControls ShipmentsConsignmentsLocationOfGoodsControls => shipmentsConsignmentsLocationOfGoodsControls.Value;

        /// <summary>
        /// Alternative evidence documents list
        /// </summary>
        public IUiControl AlternativeEvidenceListControl => alternativeEvidenceListControl.Value;

        /// <summary>
        /// Enquiry procedure information code
        /// </summary>
        public IUiBindableControl EnquiryProcedureInformationCodePicker => enquiryProcedureInformationCodePicker.Value;

        /// <summary>
        /// Enquiry procedure exit date
        /// </summary>
        public IUiControl EnquiryProcedureExitDatePicker => enquiryProcedureExitDatePicker.Value;

        /// <summary>
        /// Declaration type control for imdas declaration
        /// </summary>
        public IUiControl DeclarationTypeTextBox
        {
            get
            {
                // The first read runs the registered factory, which builds a text box sized to the
                // display length of declarationType.
                return declarationTypeTextBox.Value;
            }
        }

        /// <summary>
        /// Additional declaration type control for imdas declaration
        /// </summary>
        public IUiControl AdditionalDeclarationTypePicker => additionalDeclarationTypePicker.Value;


        /// <summary>
        /// Reference number UCR control for imdas declaration
        /// </summary>
        public IUiControl ReferenceNumberUCRTextBox => referenceNumberUCRTextBox.Value;

        /// <summary>
        /// Transport document list control
        /// </summary>
        public DocumentInfoGroupUiModelController<TransportDocumentInfoGroup> TransportDocumentController { get; private set; }

        /// <summary>
        /// Previous document list control
        /// </summary>
        public DocumentInfoGroupUiModelController<DocumentInfoGroup> PreviousDocumentController { get; private set; }

        /// <summary>
        /// Supporting document list control
        /// </summary>
        public DocumentInfoGroupUiModelController<DocumentInfoGroup> SupportingDocumentController { get; private set; }

        /// <summary>
        /// Additional information list control
        /// </summary>
        public AdditionalInformationUiModelController<AdditionalInformationGroup> AdditionalInformationController { get; private set; }

        /// <summary>
        /// Authorisation list control
        /// </summary>
        public AuthorisationUiModelController AuthorisationController { get; private set; }

        /// <summary>
        /// Customs office of import
        /// </summary>
        public IUiControl CustomsOfficeOfImportPicker => customsOfficeOfImportPicker.Value;

        /// <summary>
        /// Customs office of export
        /// </summary>
        public IUiControl CustomsOfficeOfExportPicker => customsOfficeOfExportPicker.Value;

        /// <summary>
        /// Declaration info control for declaration
        /// </summary>
        public IUiControl DeclarationInfoTextBox => declarationInfoTextBox.Value;

        /// <summary>
        /// Answer date control to answer imdas message
        /// </summary>
        public IUiControl AnswerDateDateBox => answerDateDateBox.Value;

        /// <summary>
        /// Invalidation reason control for declaration
        /// </summary>
        public IUiControl InvalidationReasonEditBox => invalidationReasonEditBox.Value;

        /// <summary>
        /// lrn text box
        /// </summary>
        public IUiBindableControl LrnTextBox => lrnTextBox.Value;

        /// <summary>
        /// Imdas state text box for declaration
        /// </summary>
        public IUiControl IMdasStateTextBox => iMdasStateTextBox.Value;

        /// <summary>
        /// Imdas state action button for declaration
        /// </summary>
        public IUiControl IMdasStateButton => iMdasStateButton.Value;

        /// <summary>
        /// Preparation date and time text box
        /// </summary>
        public IUiControl PreparationDateAndTimeTextBox => preparationDateAndTimeTextBox.Value;

        /// <summary>
        /// Mrn text box for declaration
        /// </summary>
        public IUiControl MrnTextBox => mrnTextBox.Value;

        /// <summary>
        /// Editable mrn control in case of error
        /// </summary>
        public IUiBindableControl EditableMrnTextBox => editableMrnTextBox.Value;

        /// <summary>
        /// Gross mass number control of goods shipment on imdas declaration
        /// </summary>
        public IUiControl GoodsShipmentsGrossMassTextBox => goodsShipmentGrossMassTextBox.Value;

        /// <summary>
        /// Gross mass number control for consignment in a shipment on imdas declaration
        /// </summary>
        public IUiControl ConsignmentsGrossMassTextBox => consignmentsGrossMassTextBox.Value;

        /// <summary>
        /// Goods count control for encoding number of goods on declaration
        /// </summary>
        public IUiBindableControl GoodsCountTextBox => goodsCountTextBox.Value;

        /// <summary>
        /// Costs text box of transport costs to destination for imdas declaration
        /// </summary>
        public IUiControl CostsAmountTextBox => costsAmountTextBox.Value;

        /// <summary>
        /// Costs currency picker for imdas declaration
        /// </summary>
        public IUiControl CostsCurrencyPicker => costsCurrencyPicker.Value;

        /// <summary>
        /// Postal charges amount text box for imdas declaration
        /// </summary>
        public IUiControl PostalChargesAmountTextBox => postalChargesAmountTextBox.Value;

        /// <summary>
        /// Postal charges currency picker for imdas declaration
        /// </summary>
        public IUiControl PostalChargesCurrencyPicker => postalChargesCurrencyPicker.Value;

        /// <summary>
        /// Location of goods type of location picker on imdas declaration
        /// </summary>
        public IUiBindableControl LocationOfGoodsTypeOfLocationPicker => locationOfGoodsTypeOfLocationPicker.Value;

        /// <summary>
        /// Location of goods qualifier of identification picker on imdas declaration
        /// </summary>
        public IUiBindableControl LocationOfGoodsQualifierOfIdentificationPicker => locationOfGoodsQualifierOfIdentificationPicker.Value;

        /// <summary>
        /// Location of goods consignment type of location picker for imdas declaration
        /// </summary>
        public IUiBindableControl LocationOfGoodsConsignmentTypeOfLocationPicker => locationOfGoodsConsignmentTypeOfLocationPicker.Value;

        /// <summary>
        /// Location of goods consignment identification qualifier for imdas declaration
        /// </summary>
        public IUiBindableControl LocationOfGoodsConsignmentQualifierOfIdentificationPicker => locationOfGoodsConsignmentQualifierOfIdentificationPicker.Value;

        /// <summary>
        /// Storing location type of location picker on imdas declaration
        /// </summary>
        public IUiBindableControl StoringLocationTypeOfLocationPicker => storingLocationTypeOfLocationPicker.Value;

        /// <summary>
        /// Storing location qualifier of identification picker on imdas declaration
        /// </summary>
        public IUiBindableControl StoringLocationQualifierOfIdentificationPicker => storingLocationQualifierOfIdentificationPicker.Value;

        /// <summary>
        /// Location of goods authorisation number picker
        /// </summary>
        public IUiBindableControl LocationsOfGoodsEconomicTextBox => locationsOfGoodsEconomicTextBox.Value;

        /// <summary>
        /// Consignment location of goods economic operator id
        /// </summary>
        public IUiBindableControl LocationsOfGoodsConsignmentEconomicTextBox => locationsOfGoodsConsignmentEconomicTextBox.Value;

        /// <summary>
        /// Storing location economic operator id
        /// </summary>
        public IUiBindableControl StoringLocationEconomicTextBox => storingLocationEconomicTextBox.Value;

        /// <summary>
        /// Storing location customs office picker
        /// </summary>
        public IUiBindableControl StoringLocationCustomsOfficePicker => storingLocationCustomsOfficePicker.Value;

        /// <summary>
        /// Consignment location of goods customs office picker
        /// </summary>
        public IUiBindableControl ConsignmentLocationOfGoodsCustomsOfficePicker => consignmentLocationOfGoodsCustomsOfficePicker.Value;

        /// <summary>
        /// Storing location authorisation number picker
        /// </summary>
        public IUiBindableControl StoringLocationAuthorizationNumberPicker => storingLocationAuthorizationNumberPicker.Value;

        /// <summary>
        /// Consignment location of goods authorisation number picker
        /// </summary>
        public IUiBindableControl ConsignmentLocationOfGoodsAuthorizationNumberPicker => consignmentLocationOfGoodsAuthorizationNumberPicker.Value;

        /// <summary>
        /// Storing declaration check box
        /// </summary>
        public IUiBindableControl StoringDeclarationCheckBox => storingDeclarationCheckBox.Value;

        /// <summary>
        /// Arrival notification date and time box
        /// </summary>
        public IUiControl ArrivalNotificationDateBox => arrivalNotificationDateBox.Value;

        /// <summary>
        /// Guarantee list control
        /// </summary>
        public GuaranteeUiModelController GuaranteeController { get; private set; }

        /// <summary>
        /// Goods list container
        /// </summary>
        public IUiControl GoodsContainer => goodsContainer.Value;

        /// <summary>
        /// Exporter controls
        /// </summary>
        public HxCompanyInputControls ExporterControls => exporterControls.Value;

        /// <summary>
        /// Importer controls
        /// </summary>
        public HxCompanyInputControls ImporterControls => importerControls.Value;

        /// <summary>
        /// Representative controls
        /// </summary>
        public HxCompanyInputControls RepresentativeControls => representativeControls.Value;

        /// <summary>
        /// Declarant controls
        /// </summary>
        public HxCompanyInputControls DeclarantControls => declarantControls.Value;

        /// <summary>
        /// Person paying controls
        /// </summary>
        public HxCompanyInputControls PersonPayingControls => personPayingControls.Value;


        /// <summary>
        /// Ioss text control
        /// </summary>
        public IUiBindableControl IossTextBox => iossTextBox.Value;

        /// <summary>
        /// Picker bound to the role of the First entry of the goods shipment's additional fiscal
        /// references.
        /// </summary>
        public IUiBindableControl FiscalPicker => fiscalPicker.Value;
        public IUiControl RepresentativeStatusPicker => representativeStatusPicker.Value;
        /// <summary>
        /// Assigned inside the ManifestsListControl factory, so it stays null until that control
        /// has been read. Until then currentManifestSelection is always null.
        /// </summary>
        public ManifestItemTransportDocumentDataListDescriptor ManifestListDescriptor { get; private set; }
        /// <summary>
        /// Assigned inside the CustomsDataOfManifestItemListControl factory. RefreshPanel calls it
        /// without a null check, so this control must exist before the manifest grid raises
        /// selection or row events. GoodsListSplitter creates both controls together.
        /// </summary>
        public ManifestItemCustomsDataUiModelListDescriptor GoodDocumentsDescriptor { get; private set; }

        #endregion


        #region constructors

        /// <summary>
        /// Leaves every Lazy field and sub-controller unset. Any control property read on an
        /// instance built this way has no factory to run.
        /// </summary>
        public HxDocumentUiModelController()
        {

        }

        /// <summary>
        /// dataSource is expected to be an HxDocument. The cast gives null otherwise, and the
        /// statements here that run at once (the TabStop change and the list controllers)
        /// dereference it directly. Everything wrapped in Lazy only touches the document later, on
        /// first property access.
        /// </summary>
        public HxDocumentUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {

            // Kept in a local so every factory lambda below captures the same document reference.
            Fendezo.Muitine.IMdas.Hx.HxDocument? hx = dataSource as HxDocument;


            declarationTypeTextBox = new Lazy<IUiControl>(() => GetDocumentDisplayLengthTextBox(hx.Declaration.declarationType));
            additionalDeclarationTypePicker =  new Lazy<IUiControl>(() => GetDocumentPicker(hx.Declaration.additionalDeclarationType, 0, 0, null, null,false, null));
            // The LRN is shown but cannot be edited: the control is read-only and painted with the
            // disabled colour. Its tab stop is switched off through the bound data field lrn
            // rather than on the control itself.
            lrnTextBox = new Lazy<IUiBindableControl>(() => { var tray = GetBindableControl(hx.Declaration.lrn, "Value", () => Factory.UserInterface.TextBoxes.TextBox, new Size(0, 0), false, null); tray.ReadOnly = true; hx.Declaration.lrn.TabStop = false; tray.BackColor = DisabledBackColor; return tray; });
            // The multi-line text is taken from GetDeclarationMultilineText once, when the label
            // is first created. Nothing in this class writes it again afterwards, so later changes
            // to the declaration are not reflected in it.
            declarationInfoTextBox = new Lazy<IUiControl>(() => { var text= Factory.UserInterface.TextBoxes.MultilineLabel; text.Text = hx.GetDeclarationMultilineText();text.AutoSize = true; text.Resizable=true; return text; });
            answerDateDateBox = new Lazy<IUiControl>(() => GetDocumentDateTimeBox(hx.answerDateTime, 0, 120));
            // After the edit box is built, its caption is replaced with a localized resource
            // string.
            invalidationReasonEditBox = new Lazy<IUiBindableControl>(() => { var tray = GetDocumentEditBox(hx.Declaration.Invalidation.invalidationReason, 0, 500, 200); tray.Caption = Klevas.Lang.GetString("AtsaukimoPriezastis"); return tray; });
            preparationDateAndTimeTextBox = new Lazy<IUiControl>(() => GetDocumentDateBox(hx.preparationDateAndTime));
            // Runs immediately rather than inside a factory, so the data field's tab stop is
            // already off before either control bound to preparationDateAndTime is built.
            // PreparationDateAndTimeTextBox and PreparationDateAndTimeDateBox both bind that
            // field.
            hx.preparationDateAndTime.TabStop = false;
            // Read-only MRN view: tab stop is cleared on both the control and the mrn data field,
            // and the box uses the disabled colour. EditableMrnTextBox, registered next, binds the
            // same mrn field as an ordinary text box.
            mrnTextBox = new Lazy<IUiControl>(() => { var tray = GetBindableControl(hx.Declaration.mrn, "Value", () => Factory.UserInterface.TextBoxes.TextBox, new Size(0, 0), false, null); tray.ReadOnly = true; tray.TabStop = false;hx.Declaration.mrn.TabStop = false; tray.BackColor = DisabledBackColor; return tray; });
            editableMrnTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(hx.Declaration.mrn, 0, 150));
            // Each HxCompanyInputControls receives its party data object and this controller. The
            // exporter factory builds the instance in a local first but does nothing else with it.
            exporterControls = new Lazy<HxCompanyInputControls>(() => { var tray = new HxCompanyInputControls(hx.Declaration.GoodsShipment.Exporter, this); return tray; });
            importerControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.Importer, this));
            // Any change in the representative's declarant type box triggers a full
            // UpdateScreenElements on this controller. The handler is attached only once, when the
            // representative controls are first created.
            representativeControls = new Lazy<HxCompanyInputControls>(() => { var controls = new HxCompanyInputControls(hx.Declaration.Representative, this); controls.DeclarantTypeTextBox.ValueChangedEvent += (sender)=> { UpdateScreenElements(); }; return controls; });
            representativeStatusPicker = new Lazy<IUiControl>(() => GetDocumentPicker(hx.Declaration.Representative.status450COM));
            declarantControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.Declarant, this));
            personPayingControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.PersonPayingCustomsDuty, this));
            iMdasStateTextBox = new Lazy<IUiControl>(() => GetDocumentViewTextBox(hx.IMdasState));
            // Fixed-size action button; clicking it runs EmVartaiSendAction, which builds and
            // shows the send menu.
            iMdasStateButton = new Lazy<IUiControl>(() => { var action = GetButton(Klevas.Lang.GetString("Veiksmai"), EmVartaiSendAction, new Size(49, 19)); action.TabStop = false; return action; });
            referenceNumberUCRTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(hx.Declaration.GoodsShipment.referenceNumberUCR));
            customsOfficeOfImportPicker = new Lazy<IUiControl>(() => GetDocumentPicker(hx.Declaration.CustomsOfficeOfImportReference, 9));
            customsOfficeOfExportPicker = new Lazy<IUiControl>(() => GetDocumentPicker(hx.Declaration.CustomsOfficeOfExportReference, 9));
            // These list controllers are created immediately, unlike the Lazy controls, so their
            // properties are never null after this constructor. Each gets its list's data
            // collection and a caption looked up by resource key.
            TransportDocumentController = new DocumentInfoGroupUiModelController<TransportDocumentInfoGroup>(Factory, hx.Declaration.GoodsShipment.TransportDocument, Klevas.Lang.GetString("TransportDocumentList"));
            PreviousDocumentController = new DocumentInfoGroupUiModelController<DocumentInfoGroup>(Factory, hx.Declaration.GoodsShipment.PreviousDocument, Klevas.Lang.GetString("AnkstesniuDokSarasas"));
            SupportingDocumentController = new DocumentInfoGroupUiModelController<DocumentInfoGroup>(Factory, hx.Declaration.GoodsShipment.SupportingDocument, Klevas.Lang.GetString("PateikiamuDokSarasas"));
            AdditionalInformationController = new AdditionalInformationUiModelController<AdditionalInformationGroup>(Factory, hx.Declaration.GoodsShipment.AdditionalInformation, Klevas.Lang.GetString("PapInfoSarasas"));
            goodsShipmentGrossMassTextBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(hx.Declaration.GoodsShipment.grossMass));
            consignmentsGrossMassTextBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(hx.Declaration.GoodsShipment.Consignment.grossMass));
            // The goods count box accepts at most three characters, so typed values stay within 0
            // to 999. Every value change calls GoodsItemCount, which also creates the goods
            // container if it does not exist yet.
            goodsCountTextBox = new Lazy<IUiBindableControl>(() => { var tray = GetDocumentIntegerTextBox(hx.Declaration.GoodsShipment.GoodsCount); tray.ValueChangedEvent += GoodsItemCount; tray.MaxLength = 3; return tray; });
            costsAmountTextBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(hx.Declaration.GoodsShipment.TransportCostsToDestination.amount));
            costsCurrencyPicker = new Lazy<IUiControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.TransportCostsToDestination.currency, 9, 80));
            postalChargesAmountTextBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(hx.Declaration.PostalCharges.amount));
            postalChargesCurrencyPicker = new Lazy<IUiControl>(() => GetDocumentPicker(hx.Declaration.PostalCharges.currency));
            // Building the goods container also creates and initializes goodsDescriptor and stores
            // the control in container. It casts dataSource again rather than reusing hx, which
            // gives the same object.
            goodsContainer = new Lazy<IUiControl>(() =>
            {
                goodsDescriptor = new HxGoodsListUiModelDescriptor(this, dataSource as HxDocument);
                goodsDescriptor.Initialize(Factory);
                container = goodsDescriptor.GetControl();
                container.AutoSize = true;
                return container;
            });
            // Guarantee and authorisation controllers are built eagerly like the document list
            // controllers above, so UpdateScreenElements can refresh them without creating
            // anything.
            GuaranteeController = new GuaranteeUiModelController(Factory, hx.Declaration.Guarantee, Klevas.Lang.GetString("Garantijos"));
            AuthorisationController = new AuthorisationUiModelController(Factory, hx.Declaration.Authorisation);
            locationOfGoodsTypeOfLocationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.LocationOfGoods.typeOfLocation));
            locationOfGoodsQualifierOfIdentificationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.LocationOfGoods.qualifierOfIdentification));
            locationOfGoodsConsignmentTypeOfLocationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.LocationOfGoods.typeOfLocation, listWidth: 50));
            locationOfGoodsConsignmentQualifierOfIdentificationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.LocationOfGoods.qualifierOfIdentification, listWidth: 50));
            storingLocationTypeOfLocationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.StoringLocation.typeOfLocation, listWidth:50));
            storingLocationQualifierOfIdentificationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.StoringLocation.qualifierOfIdentification, listWidth: 50));
            // Although the name says text box, this factory builds a picker bound to the goods
            // location authorisationNumber field.
            locationsOfGoodsEconomicTextBox = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.LocationOfGoods.authorisationNumber));
            locationsOfGoodsConsignmentEconomicTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(hx.Declaration.GoodsShipment.Consignment.LocationOfGoods.EconomicOperator.identificationNumber));
            storingLocationEconomicTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(hx.Declaration.GoodsShipment.Consignment.StoringLocation.EconomicOperator.identificationNumber));
            fiscalPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.AdditionalFiscalReference.First.role));
            // The IOSS box is bound to the exporter's VatCode field.
            iossTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(hx.Declaration.GoodsShipment.Exporter.VatCode));
            // Consignment location of goods and storing location each get their own
            // HxCompanyInputControls here. The ShipmentsConsignments... pair registered later
            // wraps the same two data objects in separate instances.
            consignmentsLocationOfGoodsControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.GoodsShipment.Consignment.LocationOfGoods, this));
            storingLocationControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.GoodsShipment.Consignment.StoringLocation, this));
            exitCarrierControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.ExitCarrier, this));
            enquiryProcedureExitCarrierControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.EnquiryProcedure.ExitCarrier, this));
            carrierControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.GoodsShipment.Consignment.Carrier, this));
            // The three contact person boxes all bind to ExitCarrier.MainContactPerson.
            contactPersonNameTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(hx.Declaration.ExitCarrier.MainContactPerson.name, 0, 250));
            contactPersonPhoneNumberTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(hx.Declaration.ExitCarrier.MainContactPerson.phoneNumber, 0, 150));
            contactPersonEmailAddressTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(hx.Declaration.ExitCarrier.MainContactPerson.eMailAddress, 0, 150));
            preparationDateAndTimeDateBox = new Lazy<IUiControl>(() => GetDocumentDateBox(hx.preparationDateAndTime, 0, 120));
            // These pickers pass the same trailing argument, a lambda that always returns true,
            // alongside an explicit width of 120.
            customsOfficeOfExitActualPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.CustomsOfficeOfExitActual.referenceNumber, 0, 120, () => true));
            enquiryProcedureCustomsOfficeOfExitActualPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.EnquiryProcedure.CustomsOfficeOfExitActual.referenceNumber, 0, 120, () => true));
            modeOfTransportAtBorderPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.modeOfTransportAtBorder, 0, 120, () => true));
            activeBorderTransportMeansTypeOfIdentificationPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.ActiveBorderTransportMeans.typeOfIdentification468COM, 0, 120, () => true));
            activeBorderTransportMeansIdentificationTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(hx.Declaration.GoodsShipment.Consignment.ActiveBorderTransportMeans.identificationNumber));
            activeBorderTransportMeansNationalityPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.ActiveBorderTransportMeans.nationality, 0, 120, () => true));
            // Link whose click calls ShowEMVartai; it is kept out of the tab order.
            addFromEMVlistLink = new Lazy<IUiControl>(() => { var link = GetLink(Klevas.Lang.GetString("Prideti547IsSaraso"), () => ShowEMVartai(), 8); link.TabStop = false; return link; });
            // Reading the splitter creates panel 1 (the manifest list) before panel 2 (the customs
            // data grid). That order means ManifestListDescriptor exists when the customs data
            // descriptor takes its first data source from the current selection. Panel 1 is fixed
            // with a 200 minimum, panel 2 has a 150 minimum, and both panels fill their halves.
            goodsListSplitter = new Lazy<IUiSplitContainer>(() =>
            {
                var split = Factory.UserInterface.Containers.SplitControl;
                split.Initialize();
                split.IsHorizontalOrientation = true;
                split.IsFirstPanelFixed = true;
                split.UiPanel1 = ManifestsListControl;
                split.Panel1MinSize = 200;
                split.UiPanel1.UiDockStyle = UiDockStyle.Fill;
                split.UiPanel2 = CustomsDataOfManifestItemListControl;
                split.UiPanel2.UiDockStyle = UiDockStyle.Fill;
                split.Panel2MinSize = 150;
                split.Panel1Collapsed = false;
                split.Panel2Collapsed = false;
                split.UiPanel1AutoScroll = false;
                split.UiPanel2AutoScroll = false;
                split.UiDockStyle = UiDockStyle.Fill;
                // TrySet suggests the initial distance of 150 may not be applied; the minimum
                // sizes set above still govern the layout.
                split.TrySetSplitterDistance(150);
                split.UiPadding = new UiPadding(11);
                return split;
            });
            // Editable manifest list: rows can be added and deleted. Both a selection change and a
            // row change call RefreshPanel, so the customs data grid follows the selected manifest
            // item and picks up edits to it.
            manifestsListControl = new Lazy<IUiControl>(() =>
            {
                ManifestListDescriptor = new ManifestItemTransportDocumentDataListDescriptor(hx.Declaration.ManifestItem);
                ManifestListDescriptor.CanCreateNewRecord = true;
                ManifestListDescriptor.CanDeleteRows = true;
                ManifestListDescriptor.Initialize(Factory);
                var list = ManifestListDescriptor.GetControl();
                list.UiDockStyle = UiDockStyle.Fill;
                ManifestListDescriptor.GridContents.RowSelectionChanged += (selectedRow) => RefreshPanel();
                ManifestListDescriptor.GridContents.RowChanged += (index, sender) => RefreshPanel();
                return list;
            });
            // Read-only viewer for the selected manifest item's customs data. Creating, editing
            // and deleting are all turned off. The grid starts on whatever
            // selectedManifestItemsCustomsData returns at creation time, which is the empty entity
            // if no manifest row is selected yet. A bold caption is docked above the grid.
            customsDataOfManifestItemListControl = new Lazy<IUiControl>(() =>
            {
                var panel = Factory.UserInterface.Containers.Panel;
                panel.AutoSize = false;
                panel.UiDockStyle = UiDockStyle.Fill;
                panel.Size = new Size(650, 245);
                GoodDocumentsDescriptor = new ManifestItemCustomsDataUiModelListDescriptor(selectedManifestItemsCustomsData);
                GoodDocumentsDescriptor.CanCreateNewRecord = false;
                GoodDocumentsDescriptor.CanEditRecord = false;
                GoodDocumentsDescriptor.CanDeleteRows = false;
                GoodDocumentsDescriptor.IsEditMode = false;
                GoodDocumentsDescriptor.Initialize(Factory);
                var grid = GoodDocumentsDescriptor.GetControl();
                grid.UiDockStyle = UiDockStyle.Fill;
                grid.Enabled = true;
                var caption = Factory.UserInterface.TextBoxes.CaptionTextBox;
                caption.Font = new Font(caption.Font, FontStyle.Bold);
                caption.Text = Klevas.Lang.GetString("PrekesDokSarasoPerziura");
                caption.UiDockStyle = UiDockStyle.Top;
                panel.AddControl(grid);
                panel.AddControl(caption);
                return panel;
            });
            // Editable list of the enquiry procedure's alternative evidence, with a fixed default
            // size of 500 by 250 before docking fills its parent.
            alternativeEvidenceListControl = new Lazy<IUiControl>(() =>
            {
                var evidenceList = new AlternativeEvidenceListDescriptor(hx.Declaration.EnquiryProcedure.AlternativeEvidence);
                evidenceList.CanCreateNewRecord = true;
                evidenceList.CanDeleteRows = true;
                evidenceList.Initialize(Factory);
                var control = evidenceList.GetControl();
                control.AutoSize = false;
                control.UiDockStyle = UiDockStyle.Fill;
                control.Size = new Size(500, 250);
                return control;
            });
            shipmentsConsignmentsStoringLocationControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.GoodsShipment.Consignment.StoringLocation, this));
            shipmentsConsignmentsLocationOfGoodsControls = new Lazy<HxCompanyInputControls>(() => new HxCompanyInputControls(hx.Declaration.GoodsShipment.Consignment.LocationOfGoods, this));
            // These four pickers and the enquiry information code picker are marked required and
            // share a list width of 170.
            storingLocationCustomsOfficePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.StoringLocation.CustomsOfficeReference, listWidth: 170, isRequired: true));
            consignmentLocationOfGoodsCustomsOfficePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.LocationOfGoods.CustomsOfficeReference, listWidth: 170, isRequired: true));
            storingLocationAuthorizationNumberPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.StoringLocation.authorisationNumber, listWidth: 170, isRequired: true));
            consignmentLocationOfGoodsAuthorizationNumberPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.GoodsShipment.Consignment.LocationOfGoods.authorisationNumber, listWidth: 170, isRequired: true));
            // Check box bound to the declaration's IsStoring flag.
            storingDeclarationCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(hx.Declaration.IsStoring));
            arrivalNotificationDateBox = new Lazy<IUiControl>(() => GetDocumentDateTimeBox(hx.Declaration.arrivalNotificationDateAndTime, 0, 120));
            enquiryProcedureInformationCodePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(hx.Declaration.EnquiryProcedure.enquiryInformationCode430COM, listWidth: 170, isRequired: true));
            enquiryProcedureExitDatePicker = new Lazy<IUiControl>(() => GetDocumentDateTimeBox(hx.Declaration.EnquiryProcedure.exitDate, 0, 120));
        }

        #endregion

        /// <summary>
        /// Rebinds the customs data grid to the selected manifest item, then refreshes it. The
        /// guard always passes, because selectedManifestItemsCustomsData never returns null. With
        /// no selection the grid is therefore bound to a fresh empty entity and shows no rows.
        /// </summary>
        private void RefreshPanel()
        {
            if (selectedManifestItemsCustomsData != null)
                GoodDocumentsDescriptor.SetDataSource(selectedManifestItemsCustomsData);
            GoodDocumentsDescriptor.PerformRefreshData();
        }

        /// <summary>
        /// Raises an application data change for TraderLogMessages through the environment,
        /// carrying this controller's form and the current document as the identity object, marked
        /// as coming from MDAS. The work is passed to UiSystem.StartNew rather than run inline.
        /// </summary>
        private void ShowEMVartai()
        {
            Klevas.Core.Application.UiSystem.StartNew(() =>
            {
                DataChangeFormEventArgs args = new DataChangeFormEventArgs(typeof(Fendezo.Muitine.Mdas.Messages.TraderLogMessages), UiForm, null, null) { IdentityObject = DataSource, Form = UiForm, From = FromWhere.MDAS };
                MuitineApplication.Environment.RegisterDataChange(args);
            });
        }

        /// <summary>
        /// Builds a context menu and shows it. The awaited task is already complete, so the whole
        /// body runs synchronously on the caller. The first item is always added: it sends a
        /// generic EMV message through the EMV module factory. If the module, its factory or the
        /// cast is missing, clicking that item does nothing.
        /// </summary>
        private async void EmVartaiSendAction()
        {
            await Task.CompletedTask;
            var menu = new ContextMenuModel();
            menu.Initialize(Factory);
            AddMenuitem(menu, Klevas.Lang.GetString("SiustiPranesimaEmVartai", DataSource?.CustomsMessageType), () =>
            {
                (MuitineApplication.Environment?.EmvModule?.Factory as EmvModuleFactory)?.SendEmvMessage();
            });

            // DataSource is dereferenced here without a null check, unlike the caption lookup
            // above.
            TraderLog? log = DataSource.EmvRecord;

            if (log != null) 
            {
                // cbuttons must not be null when a record exists, since Contains is called on it
                // directly.
                string buttons = log.cbuttons;

                // Each letter is tested on its own, so order in the string does not matter. For
                // example, "AP" adds the IE313 and IE552 items after the generic send item, giving
                // three items. A string with none of P, A, S or E leaves only the generic item.
                if (buttons.Contains("P"))
                {
                    AddMenuitem(menu, Klevas.Lang.GetString("SiustiPateikima"), () => RunIMDASMessageFill(log, CustomsMessageNumber.IE313));
                }

                if (buttons.Contains("A"))
                {
                    AddMenuitem(menu, Klevas.Lang.GetString("SiustiAtsaukima"), () => RunIMDASMessageFill(log, CustomsMessageNumber.IE552));
                }

                if (buttons.Contains("S"))
                {
                    AddMenuitem(menu, Klevas.Lang.GetString("SiustiAtsakyma"), () => RunIMDASMessageFill(log, CustomsMessageNumber.IE59));
                }

                if (buttons.Contains("E"))
                {
                    AddMenuitem(menu, Klevas.Lang.GetString("SiustiPrieda"), () => RunIMDASMessageFill(log, CustomsMessageNumber.IE118));
                }
            }

            // Shown only after every item has been added, so the menu reflects the record's state
            // at the moment the button was clicked.
            menu.MenuControl.ShowInScreen();
        }

        /// <summary>
        /// Appends one captioned item to the menu's item list; the action runs when the item is
        /// chosen.
        /// </summary>
        private static void AddMenuitem(ContextMenuModel model, string caption, System.Action action)
        {
            MenuItemModel menuItemModel = new MenuItemModel(caption);
            menuItemModel.Action = action;
            model.Items.Add(menuItemModel);
        }

        /// <summary>
        /// Shows the message fill form for the record
        /// </summary>
        /// <param name="record"></param>
        /// <param name="messageNumber"></param>
        private void RunIMDASMessageFill(TraderLog record, CustomsMessageNumber messageNumber)
        {
            // Shows a dialog built from the message fill form for the given trader log record and
            // message number. The form's control is cast to IUiForm, and that cast yields null if
            // the control is not a form.
            Klevas.Core.Application.UiSystem.ShowDialog(() =>
            {
                var content = IMDASMessageForm.Get(Klevas.Core.Application.UiSystem.Instance.Factory, record, messageNumber);
                return content.GetControl() as IUiForm;
            });
        }

        /// <summary>
        /// Ignores the sender and the entered count, and always sets the goods container to a
        /// height of 500. Reading GoodsContainer creates the goods list if it was not yet built.
        /// </summary>
        private void GoodsItemCount(object sender)
        {
            GoodsContainer.Height = 500;
            GoodsContainer.UpdateControl();
        }

        /// <summary>
        /// Refreshes the base elements first, then the exporter, importer, declarant and
        /// representative controls and all six list controllers. Reading those company properties
        /// creates their controls if needed. The person paying, carrier and location controls are
        /// not refreshed here. The goods count text is then rewritten from the data.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            ExporterControls.UpdateScreenElements();
            ImporterControls.UpdateScreenElements();
            DeclarantControls.UpdateScreenElements();
            RepresentativeControls.UpdateScreenElements();
            TransportDocumentController.UpdateScreenElements();
            SupportingDocumentController.UpdateScreenElements();
            AdditionalInformationController.UpdateScreenElements();
            PreviousDocumentController.UpdateScreenElements();
            AuthorisationController.UpdateScreenElements();
            GuaranteeController.UpdateScreenElements();
            // Uses the base class's typed dataSource field and overwrites whatever is in the goods
            // count box with GoodsCount formatted as text.
            GoodsCountTextBox.Text = this.dataSource.Declaration.GoodsShipment.GoodsCount.ToString();

            if (DataSource?.EmvRecord != null)
            {
                // The tests run in order and the first match wins. A record that is neither
                // receiving nor active gets the completed colour whatever its last status, so
                // lreceive false, lactive null and claststat "E" still gives the completed colour.
                // Otherwise a last status of "E" gives the error colour, "W" the warning colour,
                // and anything else black.
                if (DataSource?.EmvRecord?.lreceive != true && DataSource?.EmvRecord?.lactive != true)
                    IMdasStateTextBox.ForeColor = MdasQuery.CompletedColor;
                else if (DataSource?.EmvRecord?.claststat == "E")
                    IMdasStateTextBox.ForeColor = MdasQuery.ErrorColor;
                else if (DataSource?.EmvRecord?.claststat == "W")
                    IMdasStateTextBox.ForeColor = MdasQuery.WarningColor;
                else IMdasStateTextBox.ForeColor = Color.Black;

            }
            else
            {
                // Without an EMV record the state text is always drawn in black.
                IMdasStateTextBox.ForeColor = Color.Black;
            }


        }

        /// <summary>
        /// Takes the caption from the base method and always makes it bold. A positive fontSize
        /// switches to the generic sans-serif family at that size, so 12 gives sans-serif 12 bold.
        /// Zero or less keeps the base font's family and size and only adds bold.
        /// </summary>
        public override IUiControl GetDocumentCaption(string caption, int fontSize = 0, int width = 0, Func<bool> isVisible = null)
        {
            var text = base.GetDocumentCaption(caption, fontSize, width, isVisible);

            text.Font = fontSize > 0
                ? new Font(FontFamily.GenericSansSerif, fontSize, FontStyle.Bold)
                : new Font(text.Font, FontStyle.Bold);

            return text;
        }

        
        /// <summary>
        /// Always false, so this screen never reports itself as read-only, regardless of the
        /// document's state.
        /// </summary>
        public override bool IsReadOnly => false;
    }
}
