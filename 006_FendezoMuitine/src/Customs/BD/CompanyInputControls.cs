/*
 * Builds the input controls for one company entry of a document and wires them to a shared
 * CompanyData source through a MuitineUiModelController. Every control is a Lazy factory
 * registered in the constructor, so a control is only built when its property is first read, and
 * it is reused after that. Lookup actions (F3/F4 keys, the picker button and the three fixed-type
 * buttons) all follow one sequence: set fields on the data source, call EoriCodeChanged, notify
 * the controller, then raise CompanyPicked. The address containers are built by GetAdressesControl
 * from the same shared text box instances. AttachAfterCompanyPickerEvent and UpdateScreenElements
 * must be called by the owner to refresh bindings after a pick and to sync visibility with the
 * data source state.
 */
namespace Fendezo.Muitine.Customs.Bd
{
    using System;
    using System.Drawing;
    using System.Linq;
    using Fendezo.Klevas.Core;
    using Fendezo.Klevas.Core.Application;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Orm;
    using Fendezo.Muitine.Basic.Classification;
    using Fendezo.Muitine.Basic.UserDB;
    using Fendezo.Muitine.Core.Application;
    using Fendezo.Muitine.Core.Application.Registration;
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Muitine.Core.Controls;
    using Fendezo.Muitine.Customs.BD.Header;

    /// <summary>
    /// Exposes lazily built, data-bound controls for one company block. T is only used to type the
    /// controller, and its constraint is the one the controller requires.
    /// </summary>
    public class CompanyInputControls<T> : Fendezo.Muitine.Customs.Bd.ICompanyInputControls where T : IOrmDataRow, new() {

        /// <summary>
        /// Supplies every control through its factory methods and receives OnDocumentStateChanged
        /// after each lookup. It is set once in the constructor.
        /// </summary>
        readonly MuitineUiModelController<T> controller;
        /// <summary>
        /// Shared model that every control binds to. The lookup methods write UserDbType,
        /// MustShowForm and IsF4 here before asking it to refresh through EoriCodeChanged.
        /// </summary>
        readonly CompanyData dataSource;

        public MuitineUiModelController<T> Controller {
            get {
                return controller;
            }
        }

        protected CompanyData DataSource {
            get {
                return dataSource;
            }
        }

        /// <summary>
        /// Subscribes a refresh to the data source's AfterCompanyPick. Each call adds one more
        /// handler, so calling it twice makes every pick refresh twice. The handler reads the
        /// properties, which forces any control not yet built to be created before UpdateBinding
        /// runs.
        /// </summary>
        public void AttachAfterCompanyPickerEvent() {

            DataSource.AfterCompanyPick += () =>
            {
                UiSystem.StartNew(() =>
                {
                    Title1TextBox.UpdateBinding();
                    Title2TextBox.UpdateBinding();
                    StreetTextBox.UpdateBinding();
                    CityTextBox.UpdateBinding();
                    ZipTextBox.UpdateBinding();
                    CountryPicker.UpdateBinding();
                    EoriNrTextBox.UpdateBinding();
                    // The null-conditional lets the refresh finish when the AEO picker factory
                    // produced no control.
                    AeoCodePicker?.UpdateBinding();

                });

            };
        }

        /// <summary>
        /// Each Lazy field below holds a factory that is assigned in the constructor. Its Value
        /// builds the control on first access and returns the same instance on every later access.
        /// </summary>
        Lazy<IUiBindableControl> address1TextBox;
        
        

        Lazy<IUiBindableControl> address2TextBox;

        /// <summary>
        /// Bound to the same Address1 and Address2 fields as the address text boxes, but built
        /// without the Enter and EnabledChanged handlers that GetAddressTextBox attaches.
        /// GetAdressesControl uses these as preview rows.
        /// </summary>
        Lazy<IUiBindableControl> address1WithoutEventsTextBox2;
        Lazy<IUiBindableControl> address2WithoutEventsTextBox;
        Lazy<IUiBindableControl> address1PlainTextBox;
        Lazy<IUiBindableControl> address2PlainTextBox;
        Lazy<IUiControl> aeoCaptionBox;
        Lazy<IUiBindableControl> aeoCodePicker;
        Lazy<IUiBindableControl> codeTextBox;
        Lazy<IUiBindableControl> eoriNrTextBox;
        Lazy<IUiBindableControl> eoriNoPicker;
        Lazy<IUiBindableControl> iossTextBox;
        Lazy<IUiControl> listRunner;
        Lazy<IUiControl> ltButton;
        Lazy<IUiBindableControl> notesTextBox;
        Lazy<IUiBindableControl> contactTextBox;

        /// <summary>
        /// Model controls pair a caption key and a width with a text box. The box is passed as a
        /// getter lambda, so it is built only when the model control reads it.
        /// </summary>
        Lazy<IUiModelControl> codeModelControl;
        Lazy<IUiModelControl> vatCodeModelControl;
        public IUiModelControl CodeModelControl => codeModelControl.Value;
        public IUiModelControl VatCodeModelControl => vatCodeModelControl.Value;
        Lazy<IUiModelControl> eoriModelControl;
        public IUiModelControl EoriModelControl {
            get {
                return eoriModelControl.Value;
            }
        }

        Lazy<IUiModelControl> aeoModelControl;
        public IUiModelControl AeoModelControl {
            get {
                return aeoModelControl.Value;
            }
        }

        Lazy<IUiModelControl> title1ModelControl;
        public IUiModelControl Title1ModelControl {
            get {
                return title1ModelControl.Value;
            }
        }

        Lazy<IUiModelControl> streetModelControl;
        public IUiModelControl StreetModelControl {
            get {
                return streetModelControl.Value;
            }
        }

        Lazy<IUiModelControl> cityModelControl;
        public IUiModelControl CityModelControl {
            get {
                return cityModelControl.Value;
            }
        }

        Lazy<IUiModelControl> zipModelControl;
        public IUiModelControl ZipModelControl {
            get {
                return zipModelControl.Value;
            }
        }

        Lazy<IUiModelControl> countryModelControl;
        public IUiModelControl CountryModelControl {
            get {
                return countryModelControl.Value;
            }
        }
        Lazy<IUiBindableControl> sequenceNoTextBox;
        Lazy<IUiBindableControl> title1TextBox;
        Lazy<IUiBindableControl> title1EditTextBox;
        Lazy<IUiBindableControl> title2TextBox;
        Lazy<IUiControl> uzButton;
        Lazy<IUiControl> decButton;
        Lazy<IUiControl> vatCaptionBox;
        Lazy<IUiBindableControl> declarantTypeTextBox;
        Lazy<IUiBindableControl> vatCodeTextBox;
        Lazy<IUiBindableControl> declarantCertificateTextBox;

        Lazy<IUiBindableControl>  streetTextBox;
        public IUiBindableControl StreetTextBox {
            get {
                return streetTextBox.Value;
            }
        }

        Lazy<IUiBindableControl>  streetEditTextBox;
        public IUiBindableControl StreetEditTextBox {
            get {
                return streetEditTextBox.Value;
            }
        }

        Lazy<IUiBindableControl>  cityTextBox;
        public IUiBindableControl CityTextBox {
            get {
                return cityTextBox.Value;
            }
        }

        Lazy<IUiBindableControl>  countryPicker;
        public IUiBindableControl CountryPicker {
            get {
                return countryPicker.Value;
            }
        }

        Lazy<IUiBindableControl>  zipTextBox;
        public IUiBindableControl ZipTextBox {
            get {
                return zipTextBox.Value;
            }
        }

        Lazy<IUiBindableControl>  userCodePicker;
        public IUiBindableControl UserCodePicker {
            get {
                return userCodePicker.Value;
            }
        }

        Lazy<IUiBindableControl>  phoneTextBox;
        public IUiBindableControl PhoneTextBox {
            get {
                return phoneTextBox.Value;
            }
            set {}
        }

        Lazy<IUiBindableControl>  eMailAddress;
        public IUiBindableControl EMailAddress {
            get {
                return eMailAddress.Value;
            }
        }
        Lazy<IUiControl> addressesContainer;
        public IUiControl AddressesContainer {
            get {
                return addressesContainer.Value;
            }
        }
        Lazy<IUiControl> addressesContainerWithSmallerFont;

        public IUiControl AddressesContainerWithSmallerFont => addressesContainerWithSmallerFont.Value;

        Lazy<IUiControl> addressesWithOnePreviewRowContainer;
        public IUiControl AddressesWithOnePreviewRowContainer {
            get {
                return addressesWithOnePreviewRowContainer.Value;
            }
        }


        Lazy<IUiControl> addressesWithOnePreviewRowContainerAndContactPerson;

        public IUiControl AddressesWithOnePreviewRowContainerAndContactPerson => addressesWithOnePreviewRowContainerAndContactPerson.Value;


        Lazy<IUiControl> addressesWithTwoPreviewColsInOneRowContainer;
        public IUiControl AddressesWithTwoPreviewColsInOneRowContainer {
            get {
                return addressesWithTwoPreviewColsInOneRowContainer.Value;
            }
        }

        Lazy<IUiControl> addressesContainerWithContactPerson;

        public IUiControl AddressesContainerWithContactPerson => addressesContainerWithContactPerson.Value;

        /// <summary>
        /// Empty by default. When it holds non-whitespace text, ShowOrganizac copies it into
        /// UserDbType before the lookup; otherwise UserDbType keeps whatever value it already has.
        /// </summary>
        private string defaultUserDb = "";

        /// <summary>
        /// Only registers factories, except for the IsList handler at the end, which is subscribed
        /// right away. Nothing visual is created until a property is read.
        /// </summary>
        public CompanyInputControls(CompanyData dataSource, MuitineUiModelController<T> controller) {
            this.controller = controller;
            this.dataSource = dataSource;
            declarantTypeTextBox = new Lazy<IUiBindableControl>(() =>
                        {
                            // The result is cast with as and then dereferenced, so the controller
                            // must return a bindable text box here.
                            var obj = controller.GetDocumentTextBox(dataSource.DeclarantType, 0) as IUiBindableTextBox;
                            obj.SelectOnEntry = true;
                            return obj;

                        });


            // Shown 10 wide but accepts up to 20 characters. F3/F4 in this box start the company
            // lookup through OrganizacKeyPressed.
            declarantCertificateTextBox = new Lazy<IUiBindableControl>(() =>
                {
                    var obj = controller.GetDocumentTextBox(dataSource.DeclarantCertificate, 10);
                    if (obj != null) obj.KeyUpped += OrganizacKeyPressed;
                    obj.MaxLength = 20;
                    return obj;
                });

            // Clicking the picker button runs the same lookup as the keys, but it does not touch
            // IsF4, so the lookup uses whichever IsF4 value the last key press left.
            declarantPickerButton = new Lazy<IUiControl>(() =>
                { var obj =  this.controller.GetPickerButton();
                    obj.Click += (object sender, EventArgs e) => this.ShowOrganizac();
                    return obj;
                });



            // A view-only box for the sequence number. TabStop is cleared so that tabbing skips
            // it.
            sequenceNoTextBox = new Lazy<IUiBindableControl>(() =>
            {
                var obj = this.controller.GetDocumentViewTextBox(dataSource.SequenceNo, 0, 100, false);
                obj.TabStop = false;

                return obj;
            });


            // Upper-case EORI entry with the F3/F4 lookup keys. The ValueChangedAfterValidation
            // subscription is made inside the factory, so EORI changes only notify the controller
            // once EoriNrTextBox has been read at least once.
            eoriNrTextBox = new Lazy<IUiBindableControl>(() =>
                {
                    var obj = this.controller.GetDocumentUpperCaseTextBox(dataSource.EoriNo, 0, 100);
                    if (obj != null) obj.KeyUpped += OrganizacKeyPressed;
                    dataSource.EoriNo.ValueChangedAfterValidation += (sender, e) =>
                    {
                        this.controller.OnDocumentStateChanged(sender);
                    };
                    return obj;
                });

            // A free-text picker on EoriNoReference whose list comes from
            // OrgaListUiModelDescriptor<>. Its change callback raises EoriChanged. When the
            // picker's model is a ClassificationUiModelPickerDescriptor, it may create records,
            // edit them in the list through OrgalieEditUiModelDescriptor, and be left empty.
            eoriNoPicker = new Lazy<IUiBindableControl>(() =>
            {
                var control = this.controller.GetDocumentFreeTextPicker(dataSource.EoriNoReference, null, 0, 200, null, typeof(OrgaListUiModelDescriptor<>), EoriNoPickerValueChanged) ;
                if (control.Model is ClassificationUiModelPickerDescriptor pMode)
                {
                    pMode.CanCreateNewRecord = true;
                    pMode.CanEditRecordInList = true;
                    pMode.EditDescriptorGetter = (args) =>
                    {
                        return new OrgalieEditUiModelDescriptor(args);
                    };
                    pMode.LetEmptyValue = true;
                }
                return control;
            });


            // IOSS and company code are upper-case boxes at widths 80 and 150.
            iossTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentUpperCaseTextBox(dataSource.Ioss, 0, 80); });
            codeTextBox = new Lazy<IUiBindableControl>(() =>
                { return this.controller.GetDocumentUpperCaseTextBox(dataSource.CompanyCode, 0, 150); });

            // The LT, UZ and DE buttons are 21x21 and share one enable test,
            // CompanyCode.IsEditable. Each button sets a fixed UserDbType string and then runs the
            // lookup sequence.
            ltButton = new Lazy<IUiControl>(() =>
                { return this.controller.GetOperationButton(Klevas.Lang.GetString("LT"), () => this.LtButtonClick(), new Size(21, 21), 6, () => dataSource.CompanyCode.IsEditable); });

            uzButton = new Lazy<IUiControl>(() =>
                { return this.controller.GetOperationButton(Klevas.Lang.GetString("UZ"), () => this.UzButtonClick(), new Size(21, 21), 6, () => dataSource.CompanyCode.IsEditable); });

            decButton = new Lazy<IUiControl>(() =>
                { return this.controller.GetOperationButton(Klevas.Lang.GetString("DE"), () => this.DeButtonClick(), new Size(21, 21), 6, () => dataSource.CompanyCode.IsEditable); });

            // Builds the list checkbox-and-button control bound to IsList, List and ListTitle. The
            // descriptor lambda builds a BdHeaderCompanyUiModelListDescriptor over the current
            // List whenever the list is opened.
            listRunner = new Lazy<IUiControl>(() =>
            {
                var control = Muitine.Core.Document.ListCheckBoxAndButtonUserControl<Customs.BD.Header.BDHeader>.GetPreparedControl(
                    this.controller.Factory,
                    () => dataSource.IsList,
                    () => dataSource.List,
                    dataSource.ListTitle,
                    (document) => { return new BdHeaderCompanyUiModelListDescriptor(document, dataSource.List); },
                    controller,
                    true
                    );
                var uiControl = control.Model as Muitine.Core.Document.ListCheckBoxAndButtonUserControl<Customs.BD.Header.BDHeader>;
                // Toggling the list checkbox re-runs UpdateScreenElements, so the LT/UZ buttons
                // hide while list mode is on.
                uiControl.ListCheckBoxChecked += (sender, e) => UpdateScreenElements();

                return control;
            });

            title1TextBox = new Lazy<IUiBindableControl>(() =>
            {
                var obj = this.controller.GetDocumentDisplayLengthTextBox(dataSource.Title1);
                if (obj != null) obj.KeyUpped += OrganizacKeyPressed;
                return obj;
            });

            // A multi-line style editor for Title1, 400 wide. Enter moves focus on, and no
            // scrollbar shows on overflow. Building it also builds StreetEditTextBox and focuses
            // it, so the first read of Title1EditTextBox has that side effect.
            title1EditTextBox = new Lazy<IUiBindableControl>(() =>
            {
                var obj = this.controller.GetDocumentEditBox(dataSource.Title1, 0, 400, 0) as IUiBindableTextBox;
                obj.SetNextFocusOnEnter= true;
                obj.ShowScrollOnOverflow = false;

                if (obj != null) obj.KeyUpped += OrganizacKeyPressed;

                StreetEditTextBox.Focus();
                return obj;
            });
            // The street editor is configured the same way as the Title1 editor.
            streetEditTextBox = new Lazy<IUiBindableControl>(() =>
            {
                var obj = this.controller.GetDocumentEditBox(dataSource.Street, 0, 400, 0)
                    as IUiBindableTextBox;
                obj.SetNextFocusOnEnter = true;
                obj.ShowScrollOnOverflow = false;

                if (obj != null) obj.KeyUpped += OrganizacKeyPressed;

                return obj;
            }
            );
            title2TextBox = new Lazy<IUiBindableControl>(() => { var obj = this.controller.GetDocumentDisplayLengthTextBox(dataSource.Title2);
                if (obj != null) obj.KeyUpped += OrganizacKeyPressed;
                return obj;
            });

            // Only Address1 keeps its tab stop. Entering either box starts address editing rather
            // than typing into the box.
            address1TextBox = new Lazy<IUiBindableControl>(() => GetAddressTextBox(dataSource.Address1, true, 400));
            address2TextBox = new Lazy<IUiBindableControl>(() => GetAddressTextBox(dataSource.Address2, false, 400));
            address1WithoutEventsTextBox2 = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentTextBox(dataSource.Address1, 0, 400); });
            address2WithoutEventsTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentTextBox(dataSource.Address2, 0, 400); });

            // Display-length boxes bound to the Address1Plain and Address2Plain fields rather than
            // Address1/Address2.
            address1PlainTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentDisplayLengthTextBox(dataSource.Address1Plain); });
            address2PlainTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentDisplayLengthTextBox(dataSource.Address2Plain); });

            // Default widths are street 321, city 365 and zip 72. GetAdressesControl repositions
            // these instances, and in two-column mode it widens the street box to 434.
            streetTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentTextBox(dataSource.Street, 0, 321); });
            cityTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentTextBox(dataSource.City, 0, 365); });

            countryPicker = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentPicker(dataSource.Country, 0, 35); });

            zipTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentTextBox(dataSource.Zip, 0, 72); });

            vatCodeTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentUpperCaseTextBox(dataSource.VatCode, 6); });


            aeoCodePicker = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentPicker(dataSource.AeoCode, 9); });

            vatCaptionBox = new Lazy<IUiControl>(() => { return this.controller.GetDocumentCaption(Klevas.Lang.GetString("PvmKod"), 7); });
            aeoCaptionBox = new Lazy<IUiControl>(() => { return this.controller.GetDocumentCaption(Klevas.Lang.GetString("AEO") + ":", 7); });

            notesTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentDisplayLengthTextBox(dataSource.Notes); });

            // The licence type decides the user code control: a Module licence gets a plain text
            // box, and every other licence type gets a picker. Both are bound to UserCode.
            if (MuitineApplication.Environment.LicenceManager.LicenceType == LicenceTypes.Module)
                this.userCodePicker = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentTextBox(dataSource.UserCode); });
            else
                this.userCodePicker = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentPicker(dataSource.UserCode); });

            phoneTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentTextBox(dataSource.PhoneNumber, 0, 120); });
            eMailAddress = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentTextBox(dataSource.EMailAddress, 0, 200); });
            contactTextBox = new Lazy<IUiBindableControl>(() => { return this.controller.GetDocumentTextBox(dataSource.Contact, 0, 400); });

            // Caption keys are passed untranslated to GetModelControlEx. Zip and country pass a
            // width of 0, while the other controls pass explicit widths.
            eoriModelControl = new Lazy<IUiModelControl>(() => { return this.controller.GetModelControlEx("EORIKodas", ()=>EoriNrTextBox, true, false, 150); });
            codeModelControl = new Lazy<IUiModelControl>(() => { return this.controller.GetModelControlEx("Kodas", () => CodeTextBox, false, false, 150); });
            vatCodeModelControl = new Lazy<IUiModelControl>(() => { return this.controller.GetModelControlEx("PvmKod", () => VatCodeTextBox, false, false, 150); });



            aeoModelControl = new Lazy<IUiModelControl>(() => { return this.controller.GetModelControlEx("AEO", () => AeoCodePicker, true, false, 70); });
            title1ModelControl = new Lazy<IUiModelControl>(() => { return this.controller.GetModelControlEx("Pavadinimas", () => Title1TextBox, false, false, 400); });
            streetModelControl = new Lazy<IUiModelControl>(() => { return this.controller.GetModelControlEx("GatveNr", () => StreetTextBox, false, false, 400); });
            cityModelControl = new Lazy<IUiModelControl>(() => { return this.controller.GetModelControlEx("Miestas", () => CityTextBox, false, false, 227); });
            zipModelControl = new Lazy<IUiModelControl>(() => { return this.controller.GetModelControlEx("Indeksas", () => ZipTextBox, false, false, 0); });
            countryModelControl = new Lazy<IUiModelControl>(() => { return this.controller.GetModelControlEx("Salis", () => CountryPicker, false, false, 0); });

            // Each container variant has its own Lazy, so GetAdressesControl runs at most once per
            // variant. All variants reposition, re-caption and re-font the same shared text box
            // instances, so building a later variant overrides the layout settings applied by an
            // earlier one.
            addressesContainer = new Lazy<IUiControl>(() => GetAdressesControl(controller));
            addressesContainerWithSmallerFont = new Lazy<IUiControl>(() => GetAdressesControl(controller, smallerEditFont: true));
            addressesWithOnePreviewRowContainer = new Lazy<IUiControl>(() => GetAdressesControl(controller, onlyOnePreviewRow: true));

            addressesWithOnePreviewRowContainerAndContactPerson = new Lazy<IUiControl>(() => GetAdressesControl(controller, onlyOnePreviewRow: true,
                withContactPersonInfo: true));
            addressesContainerWithContactPerson = new Lazy<IUiControl>(() => GetAdressesControl(controller, withContactPersonInfo: true));

            // With IsOneAddressLine set, the two-column variant is built with the one-preview-row
            // layout instead, so only Address1 is shown as a preview.
            if (dataSource.IsOneAddressLine)
            {
                addressesWithTwoPreviewColsInOneRowContainer = new Lazy<IUiControl>(() => GetAdressesControl(controller, onlyOnePreviewRow: true));
            }
            else addressesWithTwoPreviewColsInOneRowContainer = new Lazy<IUiControl>(() => GetAdressesControl(controller, twoColumnsInOneRow: true));

            // When IsList changes, the relevant containers' edit mode is set to the opposite of
            // IsList.Value as read inside the handler. For "EK" (and not a D14Group), the
            // smaller-font and contact containers are used; for "IM", the plain and contact
            // containers are used. Any other D001 value leaves edit mode untouched. Reading these
            // properties builds any container not yet created.
            dataSource.IsList.ValueChangedBeforeValidation += (sender, e) =>
            {
                if (dataSource.Header.D001.Value == "EK" && !(dataSource is D14Group))
                {
                    AddressesContainerWithSmallerFont.IsEditMode = !dataSource.IsList.Value;
                    AddressesContainerWithContactPerson.IsEditMode = !dataSource.IsList.Value;
                }
                else if (dataSource.Header.D001.Value == "IM")
                {
                    AddressesContainer.IsEditMode = !dataSource.IsList.Value;
                    AddressesContainerWithContactPerson.IsEditMode = !dataSource.IsList.Value;
                }
            };
        }

        /// <summary>
        /// Raised with null event args each time the EORI picker reports a value change.
        /// </summary>
        public event EventHandler EoriChanged;



        void EoriNoPickerValueChanged(object obj)
        {
            EoriChanged?.Invoke(this, null);
        }
        /// <summary>
        /// Lays out a focus container. Address preview rows sit at y=0 and y=17, and the edit
        /// fields sit below them: street at (0,0); country, zip (x=40) and city (x=112) at y=19 (17
        /// with the smaller font); contact at y=39/37; phone and e-mail (x=121) at y=59/57. The
        /// edit-mode height is 81 with contact info and 42 without.
        /// </summary>
        IUiControl GetAdressesControl(MuitineUiModelController<T> controller, bool onlyOnePreviewRow = false,
            bool twoColumnsInOneRow = false, bool smallerEditFont = false, bool withContactPersonInfo = false)
        {
            IUiFocusContainer panel = controller.Factory.UserInterface.Containers.FocusContainer;
            panel.HeightOfEditMode = withContactPersonInfo ? 81 : 42;
            panel.AutoSize = false;

            address1WithoutEventsTextBox2.Value.Location = new Point(0, 0);
            // With onlyOnePreviewRow, Address2 is neither positioned here nor added to the panel
            // further down.
            if (!onlyOnePreviewRow) address2WithoutEventsTextBox.Value.Location = new Point(0, 17);
            // Two columns place the previews side by side: Address1 is 234 wide at x=0 and
            // Address2 is 200 wide at x=235. Street then spans 234+200=434.
            if (twoColumnsInOneRow)
            {
                address1WithoutEventsTextBox2.Value.Width = 234;
                address2WithoutEventsTextBox.Value.Width = 200;
                address2WithoutEventsTextBox.Value.Location = new Point(235, 0);
            }

            zipTextBox.Value.Location = new Point(40, smallerEditFont ? 17 : 19);
            zipTextBox.Value.Caption = Klevas.Lang.GetString("PastoKodas");
            streetTextBox.Value.Location = new Point(0, 0);
            streetTextBox.Value.Caption = Klevas.Lang.GetString("GatveNumeris");
            if (twoColumnsInOneRow) streetTextBox.Value.Width = address1WithoutEventsTextBox2.Value.Width +
                    address2WithoutEventsTextBox.Value.Width;
            cityTextBox.Value.Location = new Point(112, smallerEditFont ? 17 : 19);
            cityTextBox.Value.Caption = Klevas.Lang.GetString("Miestas");
            // The country, contact, phone and e-mail controls are checked for null before use. A
            // missing control is skipped both here and when the panel is filled.
            if (countryPicker.Value != null)
            {
                countryPicker.Value.Location = new Point(0, smallerEditFont ? 17 : 19);
                countryPicker.Value.Caption = Klevas.Lang.GetString("Salis");
            }
            if (withContactPersonInfo && contactTextBox.Value != null)
            {
                contactTextBox.Value.Location = new Point(0, smallerEditFont ? 37 : 39);
                contactTextBox.Value.Caption = Klevas.Lang.GetString("ContactPerson");
            }
            if (withContactPersonInfo && phoneTextBox.Value != null)
            {
                phoneTextBox.Value.Location = new Point(0, smallerEditFont ? 57 : 59);
                phoneTextBox.Value.Caption = Klevas.Lang.GetString("TelefonoNr");
            }
            if (withContactPersonInfo && eMailAddress.Value != null)
            {
                eMailAddress.Value.Location = new Point(121, smallerEditFont ? 57 : 59);
                eMailAddress.Value.Caption = Klevas.Lang.GetString("ContactEmail");
            }

            // The smaller-font variant rebuilds each edit field's font at size 10 and keeps its
            // family. The address preview boxes keep their own font.
            if (smallerEditFont)
            {
                streetTextBox.Value.Font = new Font(streetTextBox.Value.Font.FontFamily, 10);
                if (countryPicker.Value != null) countryPicker.Value.Font = new Font(countryPicker.Value.Font.FontFamily, 10);
                if (withContactPersonInfo && contactTextBox.Value != null) contactTextBox.Value.Font = new Font(contactTextBox.Value.Font.FontFamily, 10);
                if (withContactPersonInfo && phoneTextBox.Value != null) phoneTextBox.Value.Font = new Font(phoneTextBox.Value.Font.FontFamily, 10);
                if (withContactPersonInfo && eMailAddress.Value != null) eMailAddress.Value.Font = new Font(eMailAddress.Value.Font.FontFamily, 10);
                zipTextBox.Value.Font = new Font(zipTextBox.Value.Font.FontFamily, 10);
                cityTextBox.Value.Font = new Font(cityTextBox.Value.Font.FontFamily, 10);
            }

            // Preview boxes are added as plain controls, and the edit fields are added as focus
            // controls in the sequence street, country, zip, city, contact, phone, e-mail.
            panel.AddControl(address1WithoutEventsTextBox2.Value);
            if (!onlyOnePreviewRow) panel.AddControl(address2WithoutEventsTextBox.Value);
            panel.AddFocusControl(streetTextBox.Value);
            if (countryPicker.Value != null) panel.AddFocusControl(countryPicker.Value);
            panel.AddFocusControl(zipTextBox.Value);
            panel.AddFocusControl(cityTextBox.Value);
            if (withContactPersonInfo && contactTextBox.Value != null) panel.AddFocusControl(contactTextBox.Value);
            if (withContactPersonInfo && phoneTextBox.Value != null) panel.AddFocusControl(phoneTextBox.Value);
            if (withContactPersonInfo && eMailAddress.Value != null) panel.AddFocusControl(eMailAddress.Value);

            return panel;
        }

        /// <summary>
        /// Does nothing when the data source is read-only. F3 runs the lookup with IsF4 false and
        /// F4 runs it with IsF4 true. Any other key is ignored. It expects KeyPressedEventArgs as
        /// its argument.
        /// </summary>
        protected virtual void OrganizacKeyPressed(object sender, EventArgs e)
        {
            if (this.dataSource.IsReadOnly) return;
            KeyPressedEventArgs ev = e as KeyPressedEventArgs;
                if (ev.KeyPressedChar == "F3")
                {
                    this.dataSource.IsF4 = false;

                    this.ShowOrganizac();
                }
                else if (ev.KeyPressedChar == "F4")
                {
                    this.dataSource.IsF4 = true;
                    this.ShowOrganizac();
                }

        }

        /// <summary>
        /// Runs the company lookup. The declarant certificate's validation is suspended while the
        /// data source changes, so that intermediate values are not validated. The finally block
        /// restores the previous SkipValidation and raises CompanyPicked even if a step throws.
        /// </summary>
        protected virtual void ShowOrganizac()
        {
            var oldSkipValidationValue = this.dataSource.DeclarantCertificate.SkipValidation;
            try
            {
                this.dataSource.DeclarantCertificate.SkipValidation = true;
                // The DefaultUserDb override must be written before EoriCodeChanged, so the
                // refresh uses the intended UserDbType.
                if (!string.IsNullOrWhiteSpace(this.defaultUserDb)) this.dataSource.UserDbType = this.defaultUserDb;
                this.dataSource.MustShowForm = true;
                this.dataSource.EoriCodeChanged();

                this.controller.OnDocumentStateChanged(this);
            }
            finally
            {
                this.dataSource.DeclarantCertificate.SkipValidation = oldSkipValidationValue;
                this.OnCompanyPicked();
            }
        }

        public IUiBindableControl DeclarantTypeTextBox
        {
            get
            {
                return this.declarantTypeTextBox.Value;
            }
        }
        

        public IUiBindableControl DeclarantCertificateTextBox {
            get {
                return this.declarantCertificateTextBox.Value;
            }  
        }
        Lazy<IUiControl>  declarantPickerButton;
        public IUiControl DeclarantPickerButton {
            get {
                return this.declarantPickerButton.Value;
            }
          
        }

        public IUiBindableControl Address1TextBox
        {
            get
            {
                return this.address1TextBox.Value;
            }
        }
        

        public IUiBindableControl Address2TextBox
        {
            get
            {
                return this.address2TextBox.Value;
            }
        }
        

        public IUiBindableControl Address1WithoutEventsTextBox
        {
            get
            {
                return this.address1WithoutEventsTextBox2.Value;
            }
        }
        

        public IUiBindableControl Address2WithoutEventsTextBox
        {
            get
            {
                return this.address2WithoutEventsTextBox.Value;
            }
        }
        

        public IUiBindableControl Address1PlainTextBox
        {
            get
            {
                return this.address1PlainTextBox.Value;
            }
        }
        

        public IUiBindableControl Address2PlainTextBox
        {
            get
            {
                return this.address2PlainTextBox.Value;
            }
        }
        

        public IUiControl AeoCaptionBox
        {
            get
            {
                return this.aeoCaptionBox.Value;
            }
        }
        

        public IUiBindableControl AeoCodePicker
        {
            get
            {
                return this.aeoCodePicker.Value;
            }
        }
        

        public IUiBindableControl CodeTextBox
        {
            get
            {
                return this.codeTextBox.Value;
            }
        }
        

        public IUiBindableControl EoriNrTextBox
        {
            get
            {
                return this.eoriNrTextBox.Value;
            }
        }
        

        public IUiBindableControl IossTextBox
        {
            get
            {
                return this.iossTextBox.Value;
            }
        }
        

        public IUiControl ListRunner
        {
            get
            {
                return this.listRunner.Value;
            }
        }
        

        public IUiControl LtButton
        {
            get
            {
                return this.ltButton.Value;
            }
        }
        

        public IUiBindableControl NotesTextBox
        {
            get
            {
                return this.notesTextBox.Value;
            }
        }
        

        public IUiBindableControl SequenceNoTextBox
        {
            get
            {
                return this.sequenceNoTextBox.Value;
            }
        }
        

        public IUiBindableControl Title1TextBox
        {
            get
            {
                return this.title1TextBox.Value;
            }
        }
        

        public IUiBindableControl Title1EditTextBox
        {
            get
            {
                return this.title1EditTextBox.Value;
            }
        }
        

        public IUiBindableControl Title2TextBox
        {
            get
            {
                return this.title2TextBox.Value;
            }
        }
        

        public IUiControl UzButton
        {
            get
            {
                return this.uzButton.Value;
            }
        }
        
        public IUiControl DecButton
        {
            get
            {
                return this.decButton.Value;
            }
        }

        public IUiControl VatCaptionBox
        {
            get
            {
                return this.vatCaptionBox.Value;
            }
        }
        

        public IUiBindableControl VatCodeTextBox
        {
            get
            {
                return this.vatCodeTextBox.Value;
            }
        }

        /// <summary>
        /// Read by ShowOrganizac on every lookup. Whitespace-only or empty values leave UserDbType
        /// unchanged.
        /// </summary>
        public string DefaultUserDb
        {
            get
            {
                return this.defaultUserDb;
            }

            set
            {
                this.defaultUserDb = value;
            }
        }

        public IUiBindableControl ContactTextBox => contactTextBox.Value;



        public IUiBindableControl EoriNoPicker => eoriNoPicker.Value;

        /// <summary>
        /// Builds a display-length address box at the given width. A null control is returned
        /// without any handlers attached. tabStop false removes the box from tab order.
        /// </summary>
        IUiBindableControl GetAddressTextBox(IDocument data, bool tabStop = true, int width = 0)
        {
            IUiBindableControl obj = this.controller.GetDocumentDisplayLengthTextBox(data, width: width);
            if(obj == null) return obj;
            if (!tabStop) obj.TabStop = false;
            
            // On entry, the box hands editing to EditAddress, notifies the controller, then moves
            // focus to the next control, so the caret never stays in this box.
            obj.Enter += (sender, e) =>
            {
                   this.dataSource.EditAddress();
                    this.controller.OnDocumentStateChanged(this);

                    IUiBindableControl senderCtl = sender as IUiBindableControl;
                    if (senderCtl != null) senderCtl.SelectNext();
            };

            // An enabled box is set read-only with the default back colour, and a disabled box is
            // set not read-only with the disabled colour. Its text is therefore changed through
            // EditAddress rather than by typing.
            obj.EnabledChanged += (sender, e) =>
            {
                IUiBindableControl senderCtl = sender as IUiBindableControl;
                if(senderCtl != null)
                {
                    if (!senderCtl.Enabled)
                        senderCtl.ReadOnly = false;
                    else senderCtl.ReadOnly = true;
                    senderCtl.BackColor = senderCtl.Enabled ? this.controller.DefaultBackColor : this.controller.DisabledBackColor;
                }
                senderCtl.Refresh();
            };
            return obj;


        }

        /// <summary>
        /// Uses the same sequence as ShowOrganizac with UserDbType fixed to "LT". It neither
        /// suspends certificate validation nor applies DefaultUserDb.
        /// </summary>
        void LtButtonClick()
        {


            this.dataSource.UserDbType = "LT";
            this.dataSource.MustShowForm = true;
            this.dataSource.EoriCodeChanged();
            this.controller.OnDocumentStateChanged(this);
            OnCompanyPicked();
        }

        /// <summary>
        /// Uses the same sequence as LtButtonClick with UserDbType "UZ".
        /// </summary>
        void UzButtonClick()
        {


            this.dataSource.UserDbType = "UZ";
            this.dataSource.MustShowForm = true;
            this.dataSource.EoriCodeChanged();
            this.controller.OnDocumentStateChanged(this);
            OnCompanyPicked();
        }

        /// <summary>
        /// Uses the same sequence as LtButtonClick with UserDbType "DE".
        /// </summary>
        void DeButtonClick()
        {


            this.dataSource.UserDbType = "DE";
            this.dataSource.MustShowForm = true;
            this.dataSource.EoriCodeChanged();
            this.controller.OnDocumentStateChanged(this);
            OnCompanyPicked();
        }

        /// <summary>
        /// Raised after every lookup, from ShowOrganizac and from each of the three fixed-type
        /// buttons.
        /// </summary>
        public event EventHandler CompanyPicked;

        void OnCompanyPicked()
        {
            if(CompanyPicked != null) CompanyPicked(this, new EventArgs());
        }

        /// <summary>
        /// Syncs visibility with the data source. LT and UZ hide in list mode or when read-only,
        /// and DecButton is left as it is. The captions follow the visibility of their fields, and
        /// the list control shows only while IsList is editable and the source is not read-only.
        /// Reading these properties builds any of these controls that do not yet exist.
        /// </summary>
        public void UpdateScreenElements()
        {
            this.LtButton.Visible = !this.dataSource.IsList && !this.dataSource.IsReadOnly;
            this.UzButton.Visible = !this.dataSource.IsList && !this.dataSource.IsReadOnly;


            this.AeoCaptionBox.Visible = this.dataSource.AeoCode.IsVisible;
            this.VatCaptionBox.Visible = this.dataSource.VatCode.IsVisible;
            this.ListRunner.Visible = this.dataSource.IsList.IsEditable && !this.dataSource.IsReadOnly;
        }


    }
}
