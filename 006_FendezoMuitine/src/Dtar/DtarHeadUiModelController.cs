/*
 * Builds the edit-screen controls for a DtarHead record and keeps their edit state in step with
 * the controller. InitializeControls wraps every control in a Lazy, so each control is created
 * from its bound data source field the first time its public property is read, usually by a
 * descriptor laying out the form. The exporter and importer company blocks are read inside
 * InitializeControls itself, which creates them at once so their picker events and default user
 * database can be set. UpdateScreenElements then copies the controller's IsEditMode into the
 * controls, and IsReadOnly blocks editing when the data source cannot be saved.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Dtar
{
    public class DtarHeadUiModelController : MuitineUiModelController<DtarHead>
    {
        /// <summary>
        /// Each Lazy field stays null until InitializeControls runs, so reading the matching
        /// property before then throws a NullReferenceException.
        /// </summary>
        private Lazy<IUiControl> referenceCaptionTextBox;
        private Lazy<IUiBindableControl> referenceTextBox;
        private Lazy<UiModelControl> referenceTypePicker;
        private Lazy<IUiControl> createdCaptionTextBox;
        private Lazy<IUiControl> registrationDateBox;
        private Lazy<IUiControl> additionalCaptionBox;
        private Lazy<IUiBindableControl> additionalInfoTextBox;
        private Lazy<ICompanyInputControls> exporterControls;
        private Lazy<ICompanyInputControls> importerControls;
        private Lazy<IUiControl> vatNumberCaptionTextBox;
        private Lazy<IUiControl> bruttoCaptionTextBox;
        private Lazy<IUiControl> bruttoTextBox;
        private Lazy<IUiControl> kindOfPackagesTextBox;
        private Lazy<IUiControl> kindOfPackagesCaptionTextBox;
        private Lazy<IUiControl> amountOfPiecesCaptionTextBox;
        private Lazy<IUiControl> amountOfPiecesTextBox;
        private Lazy<IUiControl> marksCaptionTextBox;
        private Lazy<IUiControl> marksTextBox;
        private Lazy<IUiControl> documentReferenceCaptionTextBox;
        private Lazy<IUiControl> documentReferenceTextBox;
        private Lazy<UiModelControl> remarksTextBox;
        /// <summary>
        /// Set only by the one-argument constructor, which stores it here instead of passing it to
        /// the base.
        /// </summary>
        private Factory factory;

        public DtarHeadUiModelController() { }

        /// <summary>
        /// A null dataSource makes the ?? yield false, so a controller without a data source is
        /// always read-only, as is one whose data source reports CanSave false or whose base is
        /// already read-only.
        /// </summary>
        public override bool IsReadOnly => !(dataSource?.CanSave ?? false) || base.IsReadOnly;

        /// <summary>
        /// The row goes to the base unchanged; only an OrmEntityRow also gets its document items
        /// prepared for editing, and any other row type skips that step.
        /// </summary>
        public DtarHeadUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource) =>
            (dataSource as OrmEntityRow)?.PrepareIDocumentItemsForEdit();

        public DtarHeadUiModelController(Factory factory) => this.factory = factory;

        public IUiControl ReferenceCaptionTextBox => referenceCaptionTextBox.Value;

        public IUiBindableControl ReferenceTextBox => referenceTextBox.Value;

        public UiModelControl ReferenceTypePicker => referenceTypePicker.Value;

        public IUiControl CreatedCaptionTextBox => createdCaptionTextBox.Value;

        public IUiControl RegistrationDateBox => registrationDateBox.Value;

        public IUiControl AdditionalCaptionBox => additionalCaptionBox.Value;

        public IUiBindableControl AdditionalInfoTextBox => additionalInfoTextBox.Value;

        public ICompanyInputControls ExporterControls => exporterControls.Value;

        public ICompanyInputControls ImporterControls => importerControls.Value;

        public IUiControl VatNumberCaptionTextBox => vatNumberCaptionTextBox.Value;

        public IUiControl BruttoCaptionTextBox => bruttoCaptionTextBox.Value;

        public IUiControl BruttoTextBox => bruttoTextBox.Value;

        public IUiControl KindOfPackagesTextBox => kindOfPackagesTextBox.Value;

        public IUiControl KindOfPackagesCaptionTextBox => kindOfPackagesCaptionTextBox.Value;

        public IUiControl AmountOfPiecesCaptionTextBox => amountOfPiecesCaptionTextBox.Value;

        public IUiControl AmountOfPiecesTextBox => amountOfPiecesTextBox.Value;

        public IUiControl MarksCaptionTextBox => marksCaptionTextBox.Value;

        public IUiControl MarksTextBox => marksTextBox.Value;

        public IUiControl DocumentReferenceCaptionTextBox => documentReferenceCaptionTextBox.Value;

        public IUiControl DocumentReferenceTextBox => documentReferenceTextBox.Value;

        public UiModelControl RemarksTextBox => remarksTextBox.Value;



        /// <summary>
        /// Only factories are registered here, apart from the two company blocks, so no other
        /// control exists until a descriptor or UpdateScreenElements reads its property.
        /// </summary>
        protected override void InitializeControls()
        {
            // The caption is the localized NrDot text with a colon appended, shown 300 wide.
            referenceCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("NrDot") + ":", width: 300));

            // The UCR reference is entered in upper case and limited to 150 characters.
            referenceTextBox = new Lazy<IUiBindableControl>(() => GetDocumentUpperCaseTextBox(dataSource.ReferenceUCR, maxCharacters: 150));

            // The picker binds to the ReferenceUCRType property by its name string and shows each
            // enum value by ToString, so renaming the property or an enum member changes what is
            // bound or displayed.
            referenceTypePicker = new Lazy<UiModelControl>(() => GetEnumPicker<DtarReferenceUCRType>(Lang.GetString("Tipas"),
                                                                                DataSource,
                                                                                "ReferenceUCRType",
                                                                                name => name.ToString(),
                                                                                width: 70));

            createdCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("AtvykimoData") + ":"));

            registrationDateBox = new Lazy<IUiControl>(() => GetDocumentDateBox(dataSource.RegistrationDate));



            exporterControls = new Lazy<ICompanyInputControls>(() => new DtarCompanyInputControls(dataSource.Exporter, this));

            // Reading ExporterControls evaluates the Lazy immediately, building the company
            // controls from dataSource.Exporter now, so dataSource must already be set when
            // InitializeControls runs.
            ExporterControls.AttachAfterCompanyPickerEvent();
            // Exporter lookups default to the user database "UZ", while the importer below
            // defaults to "LT".
            ExporterControls.DefaultUserDb = "UZ";
            // Each call adds another pair of picker handlers to the company data, so running
            // InitializeControls twice on the same data source subscribes them twice.
            AttachCompanyPickers(dataSource.Exporter);

            importerControls = new Lazy<ICompanyInputControls>(() => new DtarCompanyInputControls(dataSource.Importer, this));

            ImporterControls.AttachAfterCompanyPickerEvent();
            AttachCompanyPickers(dataSource.Importer);
            ImporterControls.DefaultUserDb = "LT";


            additionalCaptionBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("PapildomaInformacija") + ":", width: 100));

            // Additional information uses a view text box 80 high.
            additionalInfoTextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(dataSource.AdditionalInfo, height: 80));


            vatNumberCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("PVMMokKod")));

            bruttoCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("Brutto")));

            // Gross weight uses a number box of up to 100 characters.
            bruttoTextBox = new Lazy<IUiControl>(() => GetDocumentNumberTextBox(dataSource.Brutto, maxCharacters: 100));

            kindOfPackagesCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("PakuociuRusis")));

            kindOfPackagesTextBox = new Lazy<IUiControl>(() => GetDocumentPicker(dataSource.KindOfPackages, 0, 40));

            amountOfPiecesCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("PakuociuKiekis")));

            // Package count accepts integers only, up to 30 characters.
            amountOfPiecesTextBox = new Lazy<IUiControl>(() => GetDocumentIntegerTextBox(dataSource.AmountOfPieces, maxCharacters: 30));

            marksCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("PakuociuZenklaiNr")));

            marksTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Marks, maxCharacters: 342));

            documentReferenceCaptionTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Lang.GetString("AtvykimoDuomenys")));

            documentReferenceTextBox = new Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.DocumentReference, maxCharacters: 150));

            // Remarks sit inside a captioned model control whose inner text box comes from the
            // nested factory, allowing up to 880 characters.
            remarksTextBox = new Lazy<UiModelControl>(() => GetModelControlEx(Lang.GetString("Pastabos"), () => GetDocumentTextBox(dataSource.Remarks, maxCharacters: 880)));
        }

        /// <summary>
        /// Forces validation on the company data and answers its home and foreign picker requests
        /// with modal list pickers.
        /// </summary>
        private void AttachCompanyPickers(DtarCompany companyData)
        {
            companyData.AlwaysPerformValidation = true;

            // ShowDialog receives a callback that builds a list picker over orgalie records with
            // an OrgalieEditUiModelDescriptor for each item, initializes it with the request's
            // event arguments and returns its control as the dialog form.
            companyData.HomeCompanyPickerRequest += (eventArgs) => UiSystem.ShowDialog(() =>
            {
                var home = new OrgaListPickerUiModeForm<orgalie>((arg) => new OrgalieEditUiModelDescriptor(arg));
                home.Initialize(UiSystem.Instance.Factory, eventArgs);

                return home.GetControl() as IUiForm;
            });

            // Same pattern as the home picker, but over orgauzs records with
            // OrgauzsEditUiModelDescriptor.
            companyData.ForeignCompanyPickerRequest += (eventArgs) => UiSystem.ShowDialog(() =>
            {
                var foreignEU = new OrgaListPickerUiModeForm<orgauzs>((arg) => new OrgauzsEditUiModelDescriptor(arg));
                foreignEU.Initialize(UiSystem.Instance.Factory, eventArgs);

                return foreignEU.GetControl() as IUiForm;
            });
        }

        /// <summary>
        /// The base runs first, then the current IsEditMode is copied to each listed control;
        /// reading these properties also creates any control that did not yet exist.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();

            ReferenceTextBox.IsEditMode = IsEditMode;
            RegistrationDateBox.IsEditMode = IsEditMode;
            // Only these importer fields are switched here, one by one through ImporterControls.
            ImporterControls.EoriNrTextBox.IsEditMode = IsEditMode;
            ImporterControls.CodeTextBox.IsEditMode = IsEditMode;
            ImporterControls.Title1TextBox.IsEditMode = IsEditMode;
            AdditionalInfoTextBox.IsEditMode = IsEditMode;
            ImporterControls.VatCodeTextBox.IsEditMode = IsEditMode;
            BruttoTextBox.IsEditMode = IsEditMode;
            KindOfPackagesTextBox.IsEditMode = IsEditMode;
            AmountOfPiecesTextBox.IsEditMode = IsEditMode;
            MarksTextBox.IsEditMode = IsEditMode;
            DocumentReferenceTextBox.IsEditMode = IsEditMode;
        }
    }
}
