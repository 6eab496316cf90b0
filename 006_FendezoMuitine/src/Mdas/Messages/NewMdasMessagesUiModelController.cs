/*
 * Builds and manages the editing screen for a NewMdas document, working as a UI controller over
 * the data source cast in the constructor. InitializeControls only registers a Lazy factory for
 * each control, and the public properties return .Value, so a control is created and bound to its
 * document field the first time something reads it. Check boxes bound to flags (LBruto, LSarasas,
 * LPlombos, LPlanExit, LStore) switch related controls on change, and UpdateScreenElements
 * reapplies the same rules to the whole screen. The goods grid and the document list below it
 * share state through prekDescriptor and goodDocumentsDescriptor: a row change in the grid pushes
 * the selected manifest item into the document list and refreshes it. The option group drives
 * RadionClick, which uses Sk to remember the last option it applied.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using ComboBoxControl = Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Mdas.IE583LT;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas.Core.Controls.Grid;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// Controller typed to NewMdas; dataSource comes from the base class and is set only by the
    /// two-argument constructor, and everything below reads it.
    /// </summary>
    public class NewMdasMessagesUiModelController : MuitineUiModelController<NewMdas>
    {
        /// <summary>
        /// Input helpers for the three company records of the document: main, declarant and
        /// carrier, each created in InitializeControls over its own MdasCompanyData.
        /// </summary>
        private CompanyInputControls<NewMdas> companyControls;
        /// <summary>
        /// Wrapped in Lazy, but InitializeControls reads .Value right after creating it, so the
        /// declarant controls are built at initialization just like the other two.
        /// </summary>
        private Lazy<CompanyInputControls<NewMdas>> declarantCompanyControls;
        private CompanyInputControls<NewMdas> carrierCompanyControls;

        public CompanyInputControls<NewMdas> CompanyControls => companyControls;
        public CompanyInputControls<NewMdas> DeclarantCompanyControls => declarantCompanyControls.Value;
        public CompanyInputControls<NewMdas> CarrierCompanyControls => carrierCompanyControls;

        /// <summary>
        /// Last option of the option group that RadionClick acted on (1, 2 or 3); it starts at 0 so
        /// the first choice of any option is always applied.
        /// </summary>
        int sk = 0;

        public NewMdasMessagesUiModelController()
        {
        }

        /// <summary>
        /// Casts the engine to NewMdas; a data row of any other type makes this cast throw
        /// InvalidCastException when the controller is constructed.
        /// </summary>
        public NewMdasMessagesUiModelController(Fendezo.Klevas.Core.Controls.Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
        {
            dataSource = (NewMdas)dataEngine;
        }
        /// <summary>
        /// Each Lazy field below holds a factory set in InitializeControls; the control is built,
        /// sized and bound only when its property is first read, so a layout that never reads a
        /// property never creates that control.
        /// </summary>
        private Lazy<IUiBindableControl> muitKodasPicker;
        private Lazy<IUiModelControl> kodasTextBox;
        private Lazy<IUiModelControl> mrnTextBox;
        private Lazy<IUiBindableControl> mSandelisPickerBox;
        private Lazy<IUiBindableControl> tipasPickerBox;
        private Lazy<IUiBindableControl> countryPicker;
        private Lazy<IUiBindableControl> firstCountryPicker;
        private Lazy<IUiBindableControl> suderVietaPickerBox;
        private Lazy<IUiModelControl> arrivalAgreedLocationOfGoodsTextBox;
        private Lazy<IUiBindableControl> buvimoVietaPickerBox;
        private Lazy<UiModelControl> pozymisCheckBox;
        private Lazy<IUiModelControl> planuojamaDataCheckBox;
        private Lazy<IUiModelControl> docDateTextBox;
        private Lazy<UiModelControl> iskraunamaCheckBox;
        private Lazy<UiModelControl> lBrutoCheckBox;
        private Lazy<UiModelControl> lSarasasCheckBox;
        private Lazy<UiModelControl> lPlombosCheckBox;
        private Lazy<IUiControl> other547Link;
        private Lazy<IUiModelControl> dataTextBox;
        private Lazy<IUiModelControl> dlaikasTextBox;
        private Lazy<IUiModelControl> dData2TextBox;
        private Lazy<IUiModelControl> dlaikas2TextBox;
        private Lazy<IUiModelControl> placeTextBox;
        private Lazy<IUiModelControl> lrnTextBox;
        private Lazy<IUiModelControl> nameTextBox;
        private Lazy<IUiModelControl> streetTextBox;
        private Lazy<IUiModelControl> infoTypeTextBox;
        private Lazy<IUiBindableControl> muitIstLTPicker;
        private Lazy<IUiControl> muitCaption;
        private Lazy<IUiBindableControl> muitIstPicker;
        private Lazy<IUiBindableControl> rusisPicker;
        private Lazy<IUiModelControl> idOfTransportTextBox;
        private Lazy<IUiControl> mrnList;
        private Lazy<IUiBindableControl> grnTextBox;
        private Lazy<IUiBindableControl> gTypePicker;
        private Lazy<IUiModelControl> accessCodeTextBox;
        private Lazy<IUiBindableControl> typeQueryPicker;
        private Lazy<IUiModelControl> dDateFromTextBox;
        private Lazy<IUiModelControl> dDateToTextBox;
        private Lazy<IUiModelControl> garDateFromTextBox;
        private Lazy<IUiModelControl> garDateToTextBox;
        private Lazy<IUiBindableControl> tipDeklPicker;
        private Lazy<IUiBindableControl> docDirTextBox;
        private Lazy<IUiModelControl> aprasymasTextBox;
        private Lazy<IUiModelControl> eoriTTextBox;
        private Lazy<IUiControl> prekiuList;
        private Lazy<IUiControl> docContainer;
        private Lazy<IUiControl> muitDuomenysList;
        /// <summary>
        /// List descriptors stay null until the factory of their list control runs: prekDescriptor
        /// when PrekiuList is read, muitDescriptor for MuitDuomenysList, isvDokDescriptor for
        /// IsvDokList, and goodDocumentsDescriptor with goodDocumentsListControl for DocContainer.
        /// </summary>
        private TransportDocumentDataUiModelListDescriptor prekDescriptor;
        private MuitDuomenysUiModelListDescriptor muitDescriptor;
        private IsvezimoDokumentaiUiModelListDescriptor isvDokDescriptor;
        private PirminisDocument547UiModelListDescriptor goodDocumentsDescriptor;
        private IUiControl goodDocumentsListControl;
        private Lazy<UiModelControl> brutoTextBox;
        private Lazy<UiModelControl> allBrutoTextBox;
        private Lazy<UiModelControl> allNumberOfPiecesTextBox;
        private Lazy<IUiBindableControl> docTypePicker;
        private Lazy<IUiModelControl> docNrTextBox;
        private Lazy<IUiControl> sarasasButton;
        private Lazy<IUiControl> plombosButton;
        private Lazy<IUiSplitContainer> goodsListSplitter;
        private Lazy<IUiModelControl> numberOfPrekTextBox;
        private Lazy<IUiModelControl> numberOfPackagesTextBox;
        Lazy<IUiModelControl> versijaTextBox;
        Lazy<IUiModelControl> eilNrTextBox;
        Lazy<IUiControl> isvDokList;
        Lazy<IUiModelControl> einamojiCheckBox;
        Lazy<IUiModelControl> refNumTextBox;
        Lazy<IUiModelControl> dienuSkTextBox;
        Lazy<IUiControl> supTextBox;

        /// <summary>
        /// Every property here returns the Lazy's Value; reading one before InitializeControls has
        /// assigned its field throws NullReferenceException, and the first read after that runs the
        /// factory.
        /// </summary>
        public IUiBindableControl MuitKodasPicker { get { return muitKodasPicker.Value; } }
        public IUiModelControl KodasTextBox { get { return kodasTextBox.Value; } }
        public IUiModelControl MrnTextBox { get { return mrnTextBox.Value; } }
        public IUiBindableControl MSandelisPickerBox { get { return mSandelisPickerBox.Value; } }
        public IUiBindableControl TipasPickerBox { get { return tipasPickerBox.Value; } }
        public IUiBindableControl CountryPicker { get { return countryPicker.Value; } }
        public IUiBindableControl FirstCountryPicker { get { return firstCountryPicker.Value; } }
        public IUiBindableControl SuderVietaPickerBox { get { return suderVietaPickerBox.Value; } }
        public IUiModelControl ArrivalAgreedLocationOfGoodsTextBox { get { return arrivalAgreedLocationOfGoodsTextBox.Value; } }
        public IUiBindableControl BuvimoVietaPickerBox { get { return buvimoVietaPickerBox.Value; } }
        public UiModelControl PozymisCheckBox { get { return pozymisCheckBox.Value; } }
        public IUiModelControl PlanuojamaDataCheckBox { get { return planuojamaDataCheckBox.Value; } }
        public IUiModelControl DocDateTextBox { get { return docDateTextBox.Value; } }
        public UiModelControl IskraunamaCheckBox { get { return iskraunamaCheckBox.Value; } }
        public IUiModelControl LBrutoCheckBox { get { return lBrutoCheckBox.Value; } }
        public UiModelControl LSarasasCheckBox { get { return lSarasasCheckBox.Value; } }
        /// <summary>
        /// Returns the check box bound to LPlombos, under the public name PlombosCheckBox.
        /// </summary>
        public IUiModelControl PlombosCheckBox { get { return lPlombosCheckBox.Value; } }
        public IUiControl Other547Link { get { return other547Link.Value; } }
        public IUiModelControl DataTextBox { get { return dataTextBox.Value; } }
        public IUiModelControl DLaikasTextBox { get { return dlaikasTextBox.Value; } }
        public IUiModelControl Data2TextBox { get { return dData2TextBox.Value; } }
        public IUiModelControl DLaikas2TextBox { get { return dlaikas2TextBox.Value; } }
        public IUiModelControl PlaceTextBox { get { return placeTextBox.Value; } }
        public IUiModelControl LrnTextBox { get { return lrnTextBox.Value; } }
        public IUiModelControl NameTextBox { get { return nameTextBox.Value; } }
        public IUiModelControl StreetTextBox { get { return streetTextBox.Value; } }
        public IUiModelControl InfoTypeTextBox { get { return infoTypeTextBox.Value; } }
        public IUiBindableControl MuitIstLTPicker { get { return muitIstLTPicker.Value; } }
        public IUiControl MuitCaption { get { return muitCaption.Value; } }
        public IUiBindableControl MuitIstPicker { get { return muitIstPicker.Value; } }
        public IUiBindableControl RusisPicker { get { return rusisPicker.Value; } }
        public IUiModelControl IdOfTransportTextBox { get { return idOfTransportTextBox.Value; } }
        public IUiControl MrnList { get { return mrnList.Value; } }
        public IUiBindableControl GrnTextBox { get { return grnTextBox.Value; } }
        public IUiBindableControl GTypePicker { get { return gTypePicker.Value; } }
        public IUiModelControl AccessCodeTextBox { get { return accessCodeTextBox.Value; } }
        public IUiBindableControl TypeQueryPicker { get { return typeQueryPicker.Value; } }
        public IUiModelControl DateFromTextBox { get { return dDateFromTextBox.Value; } }
        public IUiModelControl DateToTextBox { get { return dDateToTextBox.Value; } }
        public IUiModelControl GarDateFromTextBox { get { return garDateFromTextBox.Value; } }
        public IUiModelControl GarDateToTextBox { get { return garDateToTextBox.Value; } }
        public IUiBindableControl TipDeklPicker { get { return tipDeklPicker.Value; } }
        public IUiBindableControl DocDirTextBox { get { return docDirTextBox.Value; } }
        public IUiModelControl AprasymasTextBox { get { return aprasymasTextBox.Value; } }
        public IUiModelControl EoriTTextBox { get { return eoriTTextBox.Value; } }
        public IUiControl PrekiuList { get { return prekiuList.Value; } }
        public IUiControl DocContainer { get { return docContainer.Value; } }
        public IUiControl MuitDuomenysList { get { return muitDuomenysList.Value; } }
        public UiModelControl BrutoTextBox { get { return brutoTextBox.Value; } }
        public UiModelControl AllBrutoTextBox => allBrutoTextBox.Value;
        public UiModelControl AllNumberOfPiecesTextBox => allNumberOfPiecesTextBox.Value;
        public IUiBindableControl DocTypePicker { get { return docTypePicker.Value; } }
        public IUiModelControl DocNrTextBox { get { return docNrTextBox.Value; } }
        public IUiControl SarasasButton { get { return sarasasButton.Value; } }
        public IUiControl PlombosButton { get { return plombosButton.Value; } }
        public IUiSplitContainer GoodsListSplitter { get { return goodsListSplitter.Value; } }
        public IUiModelControl NumberOfPrekTextBox { get { return numberOfPrekTextBox.Value; } }
        public IUiModelControl NumberOfPackagesTextBox { get { return numberOfPackagesTextBox.Value; } }
        public IUiModelControl VersijaTextBox => versijaTextBox.Value;
        public IUiModelControl EilNrTextBox => eilNrTextBox.Value;
        public IUiControl IsvDokList => isvDokList.Value;
        public IUiModelControl EinamojiCheckBox => einamojiCheckBox.Value;
        public IUiModelControl RefNumTextBox => refNumTextBox.Value;
        public IUiModelControl DienuSkTextBox => dienuSkTextBox.Value;
        public IUiControl SupTextBox => supTextBox.Value;
        /// <summary>
        /// Read and written by RadionClick to skip repeat value events for the option already
        /// applied.
        /// </summary>
        public int Sk { get => sk; set => sk = value; }
        /// <summary>
        /// Null until PrekiuList is first read; a value set from outside is replaced when that
        /// factory runs.
        /// </summary>
        public TransportDocumentDataUiModelListDescriptor PrekDescriptor { get => prekDescriptor; set => prekDescriptor = value; }

        /// <summary>
        /// Calls the base first, then builds the company helpers, then registers the Lazy
        /// factories; factories capture this and read dataSource only when they run, so they bind
        /// to the data source present at first access.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            
            IsDatabaseRowEditMode = false;

            // Main company: helper, after-picker event and picker dialogs are attached before the
            // default user database is set to "LT".
            companyControls = new CompanyInputControls<NewMdas>(DataSource.Company, this);
            companyControls.AttachAfterCompanyPickerEvent();
            AttachCompanyPickers(DataSource.Company);
            companyControls.DefaultUserDb = "LT";

            // Declarant company gets the same wiring with default user database "DE"; the carrier
            // below gets no default user database.
            declarantCompanyControls = new Lazy<CompanyInputControls<NewMdas>>(() => new CompanyInputControls<NewMdas>(dataSource.DeclarantCompany, this));
            declarantCompanyControls.Value.AttachAfterCompanyPickerEvent();
            AttachCompanyPickers(DataSource.DeclarantCompany);
            declarantCompanyControls.Value.DefaultUserDb = "DE";

            carrierCompanyControls = new CompanyInputControls<NewMdas>(DataSource.CarrierCompany, this);
            carrierCompanyControls.AttachAfterCompanyPickerEvent();
            AttachCompanyPickers(DataSource.CarrierCompany);

            // Customs office code picker, 120 wide, whose last argument always returns true.
            muitKodasPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.KodasReference, 0, 120, () => true));
            // Code picker over CodeReference that wraps an upper-case text box bound to "Code".
            kodasTextBox = new Lazy<IUiModelControl>(() => GetPicker(DataSource.CodeReference, () => GetUpperCaseTextBox("Code", 120), 120, true));
            mrnTextBox = new Lazy<IUiModelControl>(() => GetUpperCaseTextBox("Mrn", 250, false));
            mSandelisPickerBox = new Lazy<IUiBindableControl>(() =>
                GetDocumentPicker(dataSource.MSandelisReference,
                    width: 120));
            tipasPickerBox = new Lazy<IUiBindableControl>(() =>
                GetDocumentPicker(dataSource.TypeReference, 0, 50));
            suderVietaPickerBox = new Lazy<IUiBindableControl>(() =>
                GetDocumentPicker(dataSource.SudVietaReference, 0, 150));
            accessCodeTextBox = new Lazy<IUiModelControl>(() => GetTextBox("AccCode", 50, false, true));
            arrivalAgreedLocationOfGoodsTextBox = new Lazy<IUiModelControl>(() => GetUpperCaseTextBox("ArrivalAgreedLocationOfGoods", 220, false));
            buvimoVietaPickerBox = new Lazy<IUiBindableControl>(() =>
                GetDocumentPicker(dataSource.BuvimoVietaReference, 0, 150));
            dataTextBox = new Lazy<IUiModelControl>(() => GetDateBox("dDate", 80, false));
            // Check box bound to LPlanExit; OnValueCheckChanged switches the departure date box
            // and customs office picker between editable and read-only.
            planuojamaDataCheckBox = new Lazy<IUiModelControl>(() =>
            {
                UiModelControl control = GetControl("planuojamaDataCheckBox", Lang.GetString("PanuojamaData"),
                    Factory.UserInterface.CheckBoxes.CheckBox,
                    Factory.UserInterface.CheckBoxes.CheckBox);
                control.Control.Caption = Lang.GetString("PanuojamaData");
                control.SetBinding(dataSource, "LPlanExit");
                control.ValueChanged += OnValueCheckChanged;
                return control;
            });
            placeTextBox = new Lazy<IUiModelControl>(()=> GetTextBox("Place", 380, false, true));
            // Check box bound to LStore; any change reruns UpdateScreenElements so every dependent
            // control is reevaluated.
            pozymisCheckBox = new Lazy<UiModelControl>(()=> 
            {
                UiModelControl control = GetControl("pozymisCheckBox", Lang.GetString("SaugojimoPozymis"), 
                    Factory.UserInterface.CheckBoxes.CheckBox, 
                    Factory.UserInterface.CheckBoxes.CheckBox);
                control.Control.Caption = Lang.GetString("SaugojimoPozymis");
                control.SetBinding(dataSource, "LStore");
                control.HasCaption = true;
                control.ValueChanged += (sender) => UpdateScreenElements();
                return control;
            });
            lrnTextBox = new Lazy<IUiModelControl>(()=> GetTextBox("DivLrn", 150, true, true));
            nameTextBox = new Lazy<IUiModelControl>(()=> GetTextBox("Name", 250, true, true));
            eoriTTextBox = new Lazy<IUiModelControl>(()=> GetTextBox("Eori", 120, true, true));

            muitIstLTPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.MuitIstLTReference, width: 100));
            infoTypeTextBox = new Lazy<IUiModelControl>(()=> GetTextBox("InfoType", 50, true, true));
            // Plain caption control with a localized label; the final lambda always returns true.
            muitCaption = new Lazy<IUiControl>(() =>
                GetDocumentCaption(
                    Lang.GetString("AktualiIsvykimoIstaiga"),
                    0,
                    150,
                    () => true
                )
            );
            muitIstPicker = new Lazy<IUiBindableControl>(() =>
                GetDocumentPicker(dataSource.MuitIstReference, width: 100)
            );
            rusisPicker = new Lazy<IUiBindableControl>(() =>
                GetDocumentPicker(dataSource.TransportasReference, 0, 50)
            );
            idOfTransportTextBox = new Lazy<IUiModelControl>(()=> GetTextBox("TranspIdent", 250, true, true));
            // Grid over ImportOperationListFull with small ribbon buttons, filled into its parent;
            // AutoSize is turned off so the 250 by 150 size is used.
            mrnList = new Lazy<IUiControl>(() =>
            {
                ImportOperationUiModelListDescriptor importOperationUiModelListDescriptor =
                    new ImportOperationUiModelListDescriptor(DataSource.ImportOperationListFull, dataSource)
                    {
                        AlwaysSmallRibbonButtons = true
                    };
                importOperationUiModelListDescriptor.Initialize(Factory);
                IUiControl uiControl = importOperationUiModelListDescriptor.GetControl();
                uiControl.AutoSize = false;
                uiControl.UiDockStyle = UiDockStyle.Fill;
                uiControl.Size = new Size(250, 150);
                return (uiControl);
            });
            grnTextBox = new Lazy<IUiBindableControl>(() =>
                GetBindableControl("Grn", () => Factory.UserInterface.TextBoxes.TextBox, new Size(150, 0)));
            // Guarantee type combo with three fixed codes "0", "1" and "2" and localized captions,
            // bound to GrType.
            gTypePicker = new Lazy<IUiBindableControl>(() =>
                {
                var gTypeList = new List<EnumerationItem> {

                        new EnumerationItem(
                            "0",
                            sender => Lang.GetString("TranzitoBendrojiGarantija")
                        ),
                        new EnumerationItem(
                            "1",
                            sender => Lang.GetString("BendrojiGarantija")
                        ),
                        new EnumerationItem(
                            "2",
                            sender => Lang.GetString("VienkartineGarantija")
                        )
                    };

                var comboBoxModel = new ComboBoxControl.EnumComboBoxUiModelPicker(gTypeList);

                comboBoxModel.Initialize(UiSystem.Instance.Factory);

                IUiBindableControl comboBox = comboBoxModel.GetControl() as IUiBindableControl;

                // On change the screen is recomputed and the query type combo rebinds; reading
                // TypeQueryPicker here builds that combo if it does not exist yet.
                comboBox.ValueChangedEvent += (sender) =>
                {
                    UpdateScreenElements();

                    TypeQueryPicker.UpdateBinding();
                };
                comboBox.SetBinding(dataSource, "GrType");

                comboBox.Width = 200;

                return (comboBox);
            }
            );
            // Query type combo filled from a database query on garqtyp when first built, excluding
            // codes "1" and "4"; each item shows code and trimmed name, so code "3" with name "Abc
            // " shows as "3-Abc". Bound to QerType; a change reruns UpdateScreenElements, which
            // enables the guarantee date range only for "3".
            typeQueryPicker = new Lazy<IUiBindableControl>(() =>
            {
                var list = new OrmEntityRow().GetList<garqtyp>(MuitineApplication.Environment, new Expression().Ne("kodas", "1").And().Ne("kodas", "4"));
                var typesList = new List<EnumerationItem>();
                list.ForEach(item => typesList.Add(new EnumerationItem(item.kodas, sender => $"{item.kodas}-{item.pavad.Trim()}")));
                var comboBoxModel = new ComboBoxControl.EnumComboBoxUiModelPicker(typesList);
                comboBoxModel.Initialize(UiSystem.Instance.Factory);
                IUiBindableControl comboBox = comboBoxModel.GetControl() as IUiBindableControl;
                comboBox.SetBinding(dataSource, "QerType");
                comboBox.ValueChangedEvent += (sender) =>
                {
                    UpdateScreenElements();
                };
                comboBox.Width = 150;
                return (comboBox);
            }
            );
            // Date boxes for the declaration period and the guarantee period; the guarantee pair
            // gets its edit mode from UpdateScreenElements.
            dDateFromTextBox = new Lazy<IUiModelControl>(() => GetDateBox("dDateFrom", 80, true));
            dDateToTextBox = new Lazy<IUiModelControl>(() => GetDateBox("dDateTo", 80, true));
            garDateFromTextBox = new Lazy<IUiModelControl>(() => GetDateBox("GarDateFrom", 80));
            garDateToTextBox = new Lazy<IUiModelControl>(() => GetDateBox("GarDateTo", 80));

            // File name picker filtered to PDF and common image files, 500 wide, bound to the
            // document's "Value" field.
            docDirTextBox = new Lazy<IUiBindableControl>(() => {
                IUiBindableControl control = Factory.UserInterface.FilePickers.FileNameTextBox;
                control.SetMask("Pdf Files - Image|*.pdf;*.jpg;*.gif;*.png;*.bmp");
                control.Width = 500;
                control.SetBinding(dataSource, "Value");
                control.Caption = Lang.GetString("PridedamasDokumentas");
                return control;
            });
            tipDeklPicker = new Lazy<IUiBindableControl>(() =>
                GetDocumentPicker(dataSource.TipDeklReference, width: 70));
            aprasymasTextBox = new Lazy<IUiModelControl>(() =>
                GetEditBox("Description", 500, 200));
            // Check box bound to LVieta with no change handler, so it only stores the flag.
            iskraunamaCheckBox = new Lazy<UiModelControl>(() => 
            {
                UiModelControl control = GetControl("iskraunamaCheckBox", Lang.GetString("IskraunamaIstaigoje"),
                        Factory.UserInterface.CheckBoxes.CheckBox,
                        Factory.UserInterface.CheckBoxes.CheckBox);
                control.Control.Caption = Lang.GetString("IskraunamaIstaigoje");
                control.SetBinding(dataSource, "LVieta");
                control.HasCaption = true;
                return control;
            });
            docDateTextBox = new Lazy<IUiModelControl>(() => GetDateBox("DocDate", 80, true));
            docNrTextBox = new Lazy<IUiModelControl>(() => GetTextBox("DocNr", 200, true, true));
            // Date-time boxes 110 wide for dLaikas and dLaikas2, next to the 80-wide date boxes.
            dlaikasTextBox = new Lazy<IUiModelControl>(() => GetDateTimeBox("dLaikas", 110, true));
            dData2TextBox = new Lazy<IUiModelControl>(() => GetDateBox("ArrivalDate", 80, true));
            dlaikas2TextBox = new Lazy<IUiModelControl>(() => GetDateTimeBox("dLaikas2", 110, true));
            docTypePicker = new Lazy<IUiBindableControl>(() =>
                GetDocumentPicker(dataSource.DocTypeReference, width: 80));
            firstCountryPicker = new Lazy<IUiBindableControl>(() =>
                GetDocumentPicker(dataSource.FirstCountryReference, 0, 50));
            numberOfPrekTextBox = new Lazy<IUiModelControl>(()=> GetIntegerTextBox("NumberOfPrek", 6, 80, true));
            numberOfPackagesTextBox = new Lazy<IUiModelControl>(()=> GetIntegerTextBox("NumberOfPackages", 6, 80, true));
            // Customs data grid over MuitDuomListFull where rows can be added and deleted; the
            // descriptor is stored in muitDescriptor as the factory runs.
            muitDuomenysList = new Lazy<IUiControl>(() => {
                muitDescriptor = new MuitDuomenysUiModelListDescriptor(DataSource.MuitDuomListFull, dataSource);
                muitDescriptor.CanCreateNewRecord = true;
                muitDescriptor.CanDeleteRows = true;
                muitDescriptor.Initialize(Factory);
                IUiControl itemControl = muitDescriptor.GetControl();
                itemControl.AutoSize = false;
                itemControl.UiDockStyle = UiDockStyle.Fill;
                itemControl.Size = new Size(630, 200);
                return (itemControl);
                });
            // Check box bound to LBruto; OnValueChanged makes the gross mass box editable only
            // while it is checked.
            lBrutoCheckBox = new Lazy<UiModelControl>(() => 
            {
                UiModelControl control = GetControl("lBrutoCheckBox", Lang.GetString("VisoBrutoMase"),
                        Factory.UserInterface.CheckBoxes.CheckBox,
                        Factory.UserInterface.CheckBoxes.CheckBox);
                control.HasCaption = true;
                control.SetBinding(dataSource, "LBruto");
                control.ValueChanged += OnValueChanged;
                return control;
            });
            // Gross mass box bound to GrossMass; its edit state follows LBruto.
            brutoTextBox = new Lazy<UiModelControl>(() => 
            {
                UiModelControl control = GetControl("brutoTextBox", null,
                Factory.UserInterface.NumberBoxes.QuantityTextBox, 
                Factory.UserInterface.NumberBoxes.QuantityTextBox);
                control.SetBinding(dataSource, "GrossMass");
                control.Width = 100;
                return control;
            });
            // Second box on the same GrossMass field, shown as the total and set read-only in
            // UpdateScreenElements; RefreshPanel rebinds it after grid changes.
            allBrutoTextBox = new Lazy<UiModelControl>(() =>
            {
                UiModelControl control = GetControl("allBrutoTextBox", null,
                Factory.UserInterface.NumberBoxes.QuantityTextBox,
                Factory.UserInterface.NumberBoxes.QuantityTextBox);
                control.SetBinding(dataSource, "GrossMass");
                control.Width = 100;
                return control;
            });
            // Total piece count bound to NumberOfPieces, also read-only and rebound by
            // RefreshPanel.
            allNumberOfPiecesTextBox = new Lazy<UiModelControl>(() =>
            {
                UiModelControl control = GetControl("allNumberOfPiecesTextBox", null,
                Factory.UserInterface.NumberBoxes.QuantityTextBox,
                Factory.UserInterface.NumberBoxes.QuantityTextBox);
                control.SetBinding(dataSource, "NumberOfPieces");
                control.Width = 100;
                return control;
            });
            // Check box bound to LSarasas; OnValueChangedSara enables the list button and may open
            // the transport numbers dialog.
            lSarasasCheckBox = new Lazy<UiModelControl>(() => 
            {
                UiModelControl control = GetControl("lSarasasCheckBox", Lang.GetString("Trans"),
                        Factory.UserInterface.CheckBoxes.CheckBox,
                        Factory.UserInterface.CheckBoxes.CheckBox);
                control.HasCaption = true;
                control.SetBinding(dataSource, "LSarasas");
                control.ValueChanged += OnValueChangedSara;
                return control;
            });
            // Button that opens the transport numbers dialog; its screen rectangle is passed to
            // the dialog.
            sarasasButton = new Lazy<IUiControl>(()=> GetButton(Lang.GetString("Sarasas"), () => TransportNumbersButtonClick(),8,0));
            // Check box bound to LPlombos; OnValueChangedPlomba enables the seals button and may
            // open the seals dialog.
            lPlombosCheckBox = new Lazy<UiModelControl>(() => 
            {
                UiModelControl control = GetControl("lPlombosCheckBox", Lang.GetString("PlombosNesiunciama"),
                        Factory.UserInterface.CheckBoxes.CheckBox,
                        Factory.UserInterface.CheckBoxes.CheckBox);
                control.HasCaption = true;
                control.SetBinding(dataSource, "LPlombos");
                control.ValueChanged += OnValueChangedPlomba;
                return control;
            });
            plombosButton = new Lazy<IUiControl>(()=> GetButton(Lang.GetString("Sarasas0"), () => PlombosButtonClick(),8,0));
            // Link that starts ShowEMVartai; TabStop is false so keyboard tabbing skips it.
            other547Link = new Lazy<IUiControl>(()=> 
            {
                IUiControl control = GetLink(
                Lang.GetString("Prideti547IsSaraso"),
                () =>
                {
                   ShowEMVartai();
                },
                8);
                control.TabStop = false;
                return control;
            });
            // Split container holding the goods grid in the first panel and the document panel in
            // the second; reading it builds PrekiuList and then DocContainer in that order.
            // Minimum sizes are 100 and 50, the first panel is fixed, and a splitter distance of
            // 150 is tried.
            goodsListSplitter = new Lazy<IUiSplitContainer>(() => {
                IUiSplitContainer control = Factory.UserInterface.Containers.SplitControl;
                control.Initialize();
                control.IsHorizontalOrientation = true;
                control.IsFirstPanelFixed = true;
                control.UiPanel1 = PrekiuList;
                control.Panel1MinSize = 100;
                control.UiPanel1.UiDockStyle = UiDockStyle.Fill;
                control.UiPanel2 = DocContainer;
                control.UiPanel2.UiDockStyle = UiDockStyle.Fill;
                control.Panel2MinSize = 50;
                control.Panel1Collapsed = false;
                control.Panel2Collapsed = false;
                control.UiPanel1AutoScroll = false;
                control.UiPanel2AutoScroll = false;
                control.UiDockStyle = UiDockStyle.Fill;
                control.TrySetSplitterDistance(150);
                control.UiPadding = new UiPadding(11);
                return control;
            });
            // Goods grid over ManifestList with add and delete allowed; both row selection and row
            // edits call RefreshPanel.
            prekiuList = new Lazy<IUiControl>(() =>
            {
                prekDescriptor = new TransportDocumentDataUiModelListDescriptor(DataSource.ManifestList, dataSource);
                prekDescriptor.CanCreateNewRecord = true;
                prekDescriptor.CanDeleteRows = true;
                prekDescriptor.Initialize(Factory);
                IUiControl control = prekDescriptor.GetControl();
                control.UiDockStyle = UiDockStyle.Fill;
                // RefreshPanel reads goodDocumentsDescriptor and goodDocumentsListControl, so
                // DocContainer must be built before these events fire; the splitter builds it
                // right after this grid.
                prekDescriptor.GridContents.RowSelectionChanged += (UiGridDataRow selectedRow) =>
                {
                    RefreshPanel();
                };
                prekDescriptor.GridContents.RowChanged += (index, sender) =>
                {
                    RefreshPanel();
                };
                return control;
            });
            // Panel of 650 by 245 holding the document list and a bold caption docked left; the
            // list starts from an empty Balance547Record entity and a new ManifestItem until
            // RefreshPanel sets the selected item.
            docContainer = new Lazy<IUiControl>(() => {
                IUiContainer park = Factory.UserInterface.Containers.Panel;
                park.AutoSize = false;
                park.UiDockStyle = UiDockStyle.Fill;
                park.Size = new Size(650, 245);
                goodDocumentsDescriptor = new Document547UiModelListDescriptor(new OrmEntity<Balance547Record>(), new ManifestItem());
                goodDocumentsDescriptor.Initialize(Factory);
                goodDocumentsListControl = goodDocumentsDescriptor.GetControl();
                goodDocumentsListControl.UiDockStyle = UiDockStyle.Fill;
                goodDocumentsListControl.Enabled = true;
                IUiBindableControl documentListCaption = Factory.UserInterface.TextBoxes.CaptionTextBox;
                documentListCaption.Font = new Font(documentListCaption.Font, FontStyle.Bold);
                documentListCaption.Text = Lang.GetString("PrekesDokSarasoPerziura");
                documentListCaption.UiDockStyle = UiDockStyle.Left;
                park.AddControl(goodDocumentsListControl);
                park.AddControl(documentListCaption);
                return park ;
            });
            // Export document grid over the view of IsvDokListFull, with add and delete allowed
            // and a 550 by 220 size.
            isvDokList = new Lazy<IUiControl>(()=> {
                isvDokDescriptor = new IsvezimoDokumentaiUiModelListDescriptor(DataSource.IsvDokListFull.View, dataSource);
                isvDokDescriptor.CanCreateNewRecord = true;
                isvDokDescriptor.CanDeleteRows = true;
                isvDokDescriptor.Initialize(Factory);
                IUiControl itemControl = isvDokDescriptor.GetControl();
                itemControl.AutoSize = false;
                itemControl.UiDockStyle = UiDockStyle.Fill;
                itemControl.Size = new Size(550, 220);
                return (itemControl);
                });
            versijaTextBox = new Lazy<IUiModelControl>(() => GetIntegerTextBox("Versija", 8, 80, true));
            eilNrTextBox = new Lazy<IUiModelControl>(() => GetIntegerTextBox("nPartNumb", 8, 80, true));
            // Option group with three localized entries; RadionClick compares its value with "1",
            // "2" and "3" and fires on every value change.
            einamojiCheckBox = new Lazy<IUiModelControl>(()=> {
                IUiOptionControl control = Factory.UserInterface.OptionGroups.OptionGroup;
                control.SelectionStart = 1;
                control.IsHorizontalFlow = false;
                control.Add(Lang.GetString("EinamajaDeklaracija"));
                control.Add(Lang.GetString("DeklaracijasSenesnes"));
                control.Add(Lang.GetString("Visas"));
                UiModelControl result = GetControl("einamojiCheckBox", null, control, control);
                result.ValueChanged += (sender) => RadionClick(Sk);
                return result;
                }
            );
            refNumTextBox = new Lazy<IUiModelControl>(()=> GetTextBox("RefNum", 180, false, true));
            dienuSkTextBox = new Lazy<IUiModelControl>(()=> GetTextBox("DienuSk", 50, false, true));
            streetTextBox = new Lazy<IUiModelControl>(()=> GetTextBox("Place", 250, true, true));
            countryPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.CountryReference, 0, 50));
            // Multiline label whose text is taken from GetSupRequestMultilineText once, when the
            // label is built; later document changes do not update it here.
            supTextBox = new Lazy<IUiControl>(()=> {
                IUiControl control = Factory.UserInterface.TextBoxes.MultilineLabel;
                control.Text = dataSource.GetSupRequestMultilineText();
                control.AutoSize = true;
                control.Resizable = true;
                return control;
                }
            );
        }
        /// <summary>
        /// Runs on the UI system a data change registration for the TraderLogMessages type, with
        /// this document as IdentityObject, the current form, and FromWhere.SearchForm as origin.
        /// </summary>
        private void ShowEMVartai()
        {
            UiSystem.StartNew(() =>
            {
               DataChangeFormEventArgs args = new DataChangeFormEventArgs(typeof(TraderLogMessages), UiForm, null)
                {
                    IdentityObject = DataSource,
                    Form = UiForm,
                    From = FromWhere.SearchForm
                };
                MuitineApplication.Environment.RegisterDataChange(args);
            });
        }
        /// <summary>
        /// Marks the company data to always validate and subscribes three picker requests, each
        /// opening a modal list of a different organisation table (orgalie, orgauzs, orgadek) with
        /// its matching edit descriptor.
        /// </summary>
        private void AttachCompanyPickers(MdasCompanyData companyData)
        {
            // Each call adds handlers with +=, so calling this twice for the same company data
            // would open each dialog twice per request.
            companyData.AlwaysPerformValidation = true;

            companyData.HomeCompanyPickerRequest += (eventArgs) =>
            {
                UiSystem.ShowDialog(() =>
                {
                    OrgaListPickerUiModeForm<orgalie> companyListModelForm =
                        new OrgaListPickerUiModeForm<orgalie>(
                            (args) => new OrgalieEditUiModelDescriptor(args)
                        );
                    // The request's eventArgs are handed to the form's Initialize, which ties the
                    // opened list to the request that opened it.
                    companyListModelForm.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return (companyListModelForm.GetControl() as IUiForm);
                });
            };

            companyData.ForeignCompanyPickerRequest += (eventArgs) =>
            {
                UiSystem.ShowDialog(() =>
                {
                    OrgaListPickerUiModeForm<orgauzs> companyListModelForm =
                        new OrgaListPickerUiModeForm<orgauzs>(
                            (args) => new OrgauzsEditUiModelDescriptor(args)
                        );
                    companyListModelForm.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return (companyListModelForm.GetControl() as IUiForm);
                });
            };

            companyData.DeclarantCompanyPickerRequest += (eventArgs) =>
            {
                UiSystem.ShowDialog(() =>
                {
                    OrgaListPickerUiModeForm<orgadek> companyListModelForm =
                        new OrgaListPickerUiModeForm<orgadek>(
                            (args) => new OrgadekEditUiModelDescriptor(args)
                        );
                    companyListModelForm.Initialize(UiSystem.Instance.Factory, eventArgs);
                    return (companyListModelForm.GetControl() as IUiForm);
                });
            };
        }
        /// <summary>
        /// Applies the chosen option once: the Sk checks make a repeated event for the same option
        /// do nothing.
        /// </summary>
        public void RadionClick(int sk)
        {
            // Option 1: reference number editable, day count disabled and reset to 0.
            if (EinamojiCheckBox.Value.ToString() == "1" && Sk != 1)
            {
                RefNumTextBox.Edit.Enabled = true;
                DienuSkTextBox.Edit.Enabled = false;
                dataSource.DienuSk = 0;
                Sk = 1;
            }
            else if (EinamojiCheckBox.Value.ToString() == "2" && Sk != 2)
            {
                RefNumTextBox.Edit.Enabled = false;
                DienuSkTextBox.Edit.Enabled = true;
                Sk = 2;
            }
            else if (EinamojiCheckBox.Value.ToString() == "3" && Sk != 3)
            {
                Sk = 3;
                dataSource.DivLrn = "";
                RefNumTextBox.Edit.Enabled = false;
                DienuSkTextBox.Edit.Enabled = false;

                int warn = UiWarnBox.Show(Lang.GetString("BusPasalintosDeklaracijos"), Lang.GetString("TRN_MSGBTN_YESNO"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
                // Only when Show returns 1, every TraderLog loaded with no filter is marked
                // IsDeleted and saved one at a time.
                if (warn == 1)
                {
                    List<TraderLog> list = OrmEntityRowCore.CreateList<TraderLog>(MuitineApplication.Environment, filter: null,
                    engineMode: DocumentEngineMode.NoAssertNoCleanLogCapture).ToList();
                    foreach (TraderLog item in list)
                    {
                        item.IsDeleted = true;
                        item.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Rebinds the gross mass and total boxes so they show values changed through the grid,
        /// then points the document list at the selected manifest row and reloads it.
        /// </summary>
        private void RefreshPanel()
        {
            UiGridDataRow selectedRow = prekDescriptor.GridContents.SelectedRow;
            BrutoTextBox.UpdateBinding();
            AllBrutoTextBox.UpdateBinding();
            AllNumberOfPiecesTextBox.UpdateBinding();
            // With no selected row the previous SelectedManifestItem is kept, but the list is
            // still refreshed and redrawn.
            if (selectedRow != null)
                goodDocumentsDescriptor.SelectedManifestItem = (ManifestItem)selectedRow.Data;
            goodDocumentsDescriptor.PerformRefreshData();
            goodDocumentsListControl.UpdateControl();
        }
        /// <summary>
        /// Keeps the gross mass box editable exactly while LBruto is true, the same rule
        /// UpdateScreenElements applies.
        /// </summary>
        private void OnValueChanged(object sender)
        {
            if (!dataSource.LBruto)
            {
                BrutoTextBox.Edit.Enabled = false;
            }
            else
                BrutoTextBox.Edit.Enabled = true;
        }
        /// <summary>
        /// Reacts to the LSarasas check box after the flag has changed in the document.
        /// </summary>
        private void OnValueChangedSara(object sender)
        {
            if (!dataSource.LSarasas)
            {
                // The button is disabled only if the list has no rows or none that are not
                // deleted; for example 3 rows all deleted gives CountNotDeleted 0 and disables it.
                if (dataSource.TrNrList.Count == 0 || dataSource.TrNrList.CountNotDeleted == 0)
                    SarasasButton.Enabled = false;
                // The list is cleared in either case, then the check box rebinds to the document.
                dataSource.TrNrList.Clear();
                LSarasasCheckBox.UpdateBinding();
            }
            else
            {
                // When checked, the button is enabled and, if the list has no live rows, the
                // transport numbers dialog opens at once.
                SarasasButton.Enabled = true;
                if (dataSource.TrNrList.Count == 0 || dataSource.TrNrList.CountNotDeleted == 0)
                    TransportNumbersButtonClick();
            }
        }
        /// <summary>
        /// Same pattern as OnValueChangedSara for LPlombos, SealsList and the seals button, without
        /// rebinding the check box.
        /// </summary>
        private void OnValueChangedPlomba(object sender)
        {
            if (!dataSource.LPlombos)
            {
                if (dataSource.SealsList.Count == 0 || dataSource.SealsList.CountNotDeleted == 0)
                    PlombosButton.Enabled = false;
                dataSource.SealsList.Clear();
            }
            else
            {
                PlombosButton.Enabled = true;
                if (dataSource.SealsList.Count == 0 || dataSource.SealsList.CountNotDeleted == 0)
                   PlombosButtonClick();
            }
        }
        /// <summary>
        /// Opens a modal list of TrNrList through a D18 descriptor, placed using the button's
        /// screen rectangle, then checks the list again.
        /// </summary>
        private void TransportNumbersButtonClick()
        {
            UiSystem.ShowDialog(() => {
                BdHeaderListUiModelForm<IdentityCrossingBorderListItem> pick = new BdHeaderListUiModelForm<IdentityCrossingBorderListItem>(DataSource, Lang.GetString("VehiclesNumbers"), (document) => new D18UiModelListDescriptor(document, DataSource.TrNrList), this, SarasasButton.ScreenRectangle);
                pick.Initialize(UiSystem.Instance.Factory);
                return (pick.GetControl() as IUiForm);
            });
            // The test is on Count alone: an empty list turns LSarasas off, otherwise the
            // transport identity box is set to the localized "VARIOUS" text and rebound.
            if (dataSource.TrNrList.Count == 0)
            {
                dataSource.LSarasas = false;
            }
            else
            {
                IdOfTransportTextBox.Value = Lang.GetString("VARIOUS");
                IdOfTransportTextBox.UpdateBinding();
            }
        }
        /// <summary>
        /// Opens the seals list over SealsList the same way; afterwards an empty list clears
        /// LPlombos in the document and sets the check box value to false.
        /// </summary>
        private void PlombosButtonClick()
        {
            UiSystem.ShowDialog(() => {
                BdHeaderListUiModelForm<SealInfo> pick = new BdHeaderListUiModelForm<SealInfo>(DataSource, Lang.GetString("SealsList"), (document) => new BdSealsUiModelListDescriptor(document, DataSource.SealsList), this, PlombosButton.ScreenRectangle);
                pick.Initialize(UiSystem.Instance.Factory);  
                return (pick.GetControl() as IUiForm);
            });
            if (dataSource.SealsList.Count == 0)
            {
                dataSource.LPlombos = false;
                PlombosCheckBox.Value = false;
            }
        }
        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        public override void OnDocumentStateChanged(object sender)
        {
            base.OnDocumentStateChanged(sender);
        }
        /// <summary>
        /// Reapplies every flag rule to the screen; each property read here builds its control if
        /// it was not built yet, including the buttons, date boxes, pickers and totals.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // Gross mass editable only while LBruto; the list and seal buttons enabled exactly
            // when their flags are set, whatever the list contents.
            if (!dataSource.LBruto)
                BrutoTextBox.Edit.Enabled = false;
            else
                BrutoTextBox.Edit.Enabled = true;
            if (!dataSource.LSarasas)
                SarasasButton.Enabled = false;
            else
                SarasasButton.Enabled = true;
            if (!dataSource.LPlombos)
                PlombosButton.Enabled = false;
            else
                PlombosButton.Enabled = true;
            // Only for an IE583LT message with LPlanExit off are the departure date and customs
            // office made read-only and dDate cleared; for example LPlanExit off on another
            // message type leaves both editable.
            if (!dataSource.LPlanExit && dataSource.MessagesType == typeof(IE583LT.IE583LT))
            {
                DataTextBox.Edit.IsEditMode = false;
                MuitIstPicker.IsEditMode = false;
                dataSource.dDate = null;
            }
            else
            {
                DataTextBox.Edit.IsEditMode = true;
                MuitIstPicker.IsEditMode = true;
            }
            // Access code is always editable; the guarantee period is editable only when QerType
            // is "3".
            AccessCodeTextBox.Edit.IsEditMode = true;
            if (dataSource.QerType == "3")
            {
                GarDateFromTextBox.Edit.IsEditMode = true;
                GarDateToTextBox.Edit.IsEditMode = true;
            }
            else
            {
                GarDateFromTextBox.Edit.IsEditMode = false;
                GarDateToTextBox.Edit.IsEditMode = false;
            }
            // Totals are always shown read-only.
            AllBrutoTextBox.Edit.IsEditMode = false;
            AllNumberOfPiecesTextBox.Edit.IsEditMode = false;
        }
        /// <summary>
        /// Runs when the planned exit check box changes; unlike UpdateScreenElements it does not
        /// check the message type, so unchecking clears dDate and locks both controls for any
        /// message type.
        /// </summary>
        void OnValueCheckChanged(object sender)
        {
            if (!dataSource.LPlanExit)
            {
                DataTextBox.Edit.IsEditMode = false;
                MuitIstPicker.IsEditMode = false;
                dataSource.dDate = null;
            }
            else
            {
                DataTextBox.Edit.IsEditMode = true;
                MuitIstPicker.IsEditMode = true;
            }
        }
    }
}
