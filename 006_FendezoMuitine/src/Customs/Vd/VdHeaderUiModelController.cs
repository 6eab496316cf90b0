/*
 * Supplies the UI controls for a header form bound to a VDHeaderClass data row, and keeps them in
 * step with that row. Each control sits in a Lazy field that InitializeControls fills with a
 * factory lambda, and the matching public property returns its Value, so a control is built only
 * the first time its property is read. InitializeControls must therefore run before any property
 * is read. Most lambdas bind one dataSource field through the inherited Get* helpers. A few add
 * behaviour: a checkbox opens a dialog through ChangedStatus, a button refills the row through
 * UpdateVDbyBD, and UpdateScreenElements refreshes visibility and bindings.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.VDHeader;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Vd
{
    //........1.........2.........3.........4.........5.........6.........7.........8.........9.........10
    public partial class VdHeaderUiModelController : MuitineDocumentUiModelController<VDHeaderClass>
    {
        /// <summary>
        /// Each company group wraps one company sub-record of the data source and receives this
        /// controller as its owner.
        /// </summary>
        private Lazy<CompanyInputControls<VDHeaderClass>> senderControls;
        private Lazy<CompanyInputControls<VDHeaderClass>> receiverControls;
        private Lazy<CompanyInputControls<VDHeaderClass>> declarantControls;
        /// <summary>
        /// Both service fields use the display-length text box helper rather than the plain text
        /// box helper.
        /// </summary>
        private Lazy<IUiBindableControl> tarnybinisTextBox;
        private Lazy<IUiBindableControl> tarnybinis2TextBox;
        /// <summary>
        /// The button fields are IUiControl because they carry an action, not a binding to a data
        /// field.
        /// </summary>
        private Lazy<IUiControl> updateDataByBDButton;
        private Lazy<IUiBindableControl> v03kPicker;
        private Lazy<IUiBindableControl> v03TextBox;
        private Lazy<IUiBindableControl> v04TextBox;
        private Lazy<IUiBindableControl> v05TextBox;
        private Lazy<IUiBindableControl> v051TextBox;
        /// <summary>
        /// This is the only field typed as the concrete UiModelControl; it is built by GetTextBox
        /// from a localized caption and the number 100, not from a dataSource field.
        /// </summary>
        private Lazy<UiModelControl> pardavejasTextBox;
        private Lazy<IUiControl> sarasasButton;
        private Lazy<IUiBindableControl> sarasasCheckBox;
        private Lazy<IUiBindableControl> v06TTextBox;
        private Lazy<IUiBindableControl> v071TextBox;
        private Lazy<IUiBindableControl> v072TextBox;
        /// <summary>
        /// The 07, 08 and 09 checkboxes come in pairs: the Q field binds an Is* property and the QN
        /// field binds the matching Not* property of the data row.
        /// </summary>
        private Lazy<IUiBindableControl> v07AQCheckBox;
        private Lazy<IUiBindableControl> v07AQNCheckBox;
        private Lazy<IUiBindableControl> v07BQCheckBox;
        private Lazy<IUiBindableControl> v07BQNCheckBox;
        private Lazy<IUiBindableControl> v07CQCheckBox;
        private Lazy<IUiBindableControl> v07CQNCheckBox;
        private Lazy<IUiBindableControl> v08AQCheckBox;
        private Lazy<IUiBindableControl> v08AQNCheckBox;
        private Lazy<IUiBindableControl> v08BQCheckBox;
        private Lazy<IUiBindableControl> v08BQNCheckBox;
        private Lazy<IUiBindableControl> v081TTextBox;
        private Lazy<IUiBindableControl> v082TTextBox;
        private Lazy<IUiBindableControl> v083TTextBox;
        private Lazy<IUiBindableControl> v09AQCheckBox;
        private Lazy<IUiBindableControl> v09AQNCheckBox;
        private Lazy<IUiBindableControl> v09BQCheckBox;
        private Lazy<IUiBindableControl> v09BQNCheckBox;
        private Lazy<IUiBindableControl> v091TTextBox;
        private Lazy<IUiBindableControl> v092TTextBox;
        private Lazy<IUiBindableControl> v10ATextBox;
        private Lazy<IUiBindableControl> d54VTextBox;
        private Lazy<IUiBindableControl> d54DTextBox;
        private Lazy<IUiBindableControl> d54ATTextBox;
        private Lazy<IUiBindableControl> d54PTextBox;
        private Lazy<IUiBindableControl> d14LTextBox;
        private Lazy<IUiBindableControl> d54ATextBox;
        /// <summary>
        /// Built as a caption, but UpdateScreenElements also tries a cast to IUiBindableControl and
        /// rebinds it if that cast succeeds.
        /// </summary>
        private Lazy<IUiControl> dTextBox;
        /// <summary>
        /// The fields from cha to chh pair each checkbox with a caption text control of the same
        /// letter.
        /// </summary>
        private Lazy<IUiBindableControl> chaCheckBox;
        private Lazy<IUiBindableControl> chbCheckBox;
        private Lazy<IUiBindableControl> chcCheckBox;
        private Lazy<IUiBindableControl> chdCheckBox;
        private Lazy<IUiBindableControl> cheCheckBox;
        private Lazy<IUiBindableControl> chfCheckBox;
        private Lazy<IUiBindableControl> chgCheckBox;
        private Lazy<IUiBindableControl> chhCheckBox;
        private Lazy<IUiControl> chaTextBox;
        private Lazy<IUiControl> chbTextBox;
        private Lazy<IUiControl> chcTextBox;
        private Lazy<IUiControl> chdTextBox;
        private Lazy<IUiControl> cheTextBox;
        private Lazy<IUiControl> chfTextBox;
        private Lazy<IUiControl> chgTextBox;
        private Lazy<IUiControl> chhTextBox;

        /// <summary>
        /// The Lazy default mode runs each factory lambda at most once, so repeated reads of a
        /// property return the same control instance.
        /// </summary>
        public CompanyInputControls<VDHeaderClass> SenderControls => senderControls.Value; //Siuntejas
        public CompanyInputControls<VDHeaderClass> ReceiverControls => receiverControls.Value; //Gavejas
        public CompanyInputControls<VDHeaderClass> DeclarantControls => declarantControls.Value; //Deklaravejas
        public IUiBindableControl TarnybinisTextBox => tarnybinisTextBox.Value; //Tarnybinis
        public IUiBindableControl Tarnybinis2TextBox => tarnybinis2TextBox.Value; //Tarnybinis telefono numeris ir el.pašto adresas
        public IUiControl UpdateDataByBDButton => updateDataByBDButton.Value; //Surasyti pagal JDBF
        public IUiBindableControl V03kPicker => v03kPicker.Value;
        public IUiBindableControl V03TextBox => v03TextBox.Value;
        public IUiBindableControl V04TextBox => v04TextBox.Value;
        public IUiBindableControl V05TextBox => v05TextBox.Value;
        public IUiBindableControl V051TextBox => v051TextBox.Value;
        public UiModelControl PardavejasTextBox => pardavejasTextBox.Value; //Pardavėjas
        public IUiControl SarasasButton => sarasasButton.Value;
        public IUiBindableControl SarasasCheckBox => sarasasCheckBox.Value;
        public IUiBindableControl V06TTextBox => v06TTextBox.Value;
        public IUiBindableControl V071TextBox => v071TextBox.Value;
        public IUiBindableControl V072TextBox => v072TextBox.Value;
        public IUiBindableControl V07AQCheckBox => v07AQCheckBox.Value;
        public IUiBindableControl V07AQNCheckBox => v07AQNCheckBox.Value;
        public IUiBindableControl V07BQCheckBox => v07BQCheckBox.Value;
        public IUiBindableControl V07BQNCheckBox => v07BQNCheckBox.Value;
        public IUiBindableControl V07CQCheckBox => v07CQCheckBox.Value;
        public IUiBindableControl V07CQNCheckBox => v07CQNCheckBox.Value;
        public IUiBindableControl V08AQCheckBox => v08AQCheckBox.Value;
        public IUiBindableControl V08AQNCheckBox => v08AQNCheckBox.Value;
        public IUiBindableControl V08BQCheckBox => v08BQCheckBox.Value;
        public IUiBindableControl V08BQNCheckBox => v08BQNCheckBox.Value;
        public IUiBindableControl V081TTextBox => v081TTextBox.Value;
        public IUiBindableControl V082TTextBox => v082TTextBox.Value;
        public IUiBindableControl V083TTextBox => v083TTextBox.Value;
        public IUiBindableControl V09AQCheckBox => v09AQCheckBox.Value;
        public IUiBindableControl V09AQNCheckBox => v09AQNCheckBox.Value;
        public IUiBindableControl V09BQCheckBox => v09BQCheckBox.Value;
        public IUiBindableControl V09BQNCheckBox => v09BQNCheckBox.Value;
        public IUiBindableControl V091TTextBox => v091TTextBox.Value;
        public IUiBindableControl V092TTextBox => v092TTextBox.Value;
        public IUiBindableControl V10ATextBox => v10ATextBox.Value;
        public IUiBindableControl D54VTextBox => d54VTextBox.Value;
        public IUiBindableControl D54DTextBox => d54DTextBox.Value;
        public IUiBindableControl D54ATTextBox => d54ATTextBox.Value;
        public IUiBindableControl D54PTextBox => d54PTextBox.Value;
        public IUiBindableControl D14LTextBox => d14LTextBox.Value;
        public IUiBindableControl D54ATextBox => d54ATextBox.Value;
        public IUiControl DTextBox => dTextBox.Value;
        public IUiBindableControl ChaCheckBox => chaCheckBox.Value;
        public IUiBindableControl ChbCheckBox => chbCheckBox.Value;
        public IUiBindableControl ChcCheckBox => chcCheckBox.Value;
        public IUiBindableControl ChdCheckBox => chdCheckBox.Value;
        public IUiBindableControl CheCheckBox => cheCheckBox.Value;
        public IUiBindableControl ChfCheckBox => chfCheckBox.Value;
        public IUiBindableControl ChgCheckBox => chgCheckBox.Value;
        public IUiBindableControl ChhCheckBox => chhCheckBox.Value;
        public IUiControl ChaTextBox => chaTextBox.Value;
        public IUiControl ChbTextBox => chbTextBox.Value;
        public IUiControl ChcTextBox => chcTextBox.Value;
        public IUiControl ChdTextBox => chdTextBox.Value;
        public IUiControl CheTextBox => cheTextBox.Value;
        public IUiControl ChfTextBox => chfTextBox.Value;
        public IUiControl ChgTextBox => chgTextBox.Value;
        public IUiControl ChhTextBox => chhTextBox.Value;

        /// <summary>
        /// The lambdas read dataSource and Factory only when a control is first requested, not
        /// while this method runs, so this method creates no controls itself.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            //Pardavėjas
            pardavejasTextBox = new Lazy<UiModelControl>(() => GetTextBox(Fendezo.Klevas.Lang.GetString("Pardavejas"), 100, displayLength: true)); //Pardavėjas
            // Unlike the other checkboxes, this one is given the whole data row rather than one of
            // its fields.
            sarasasCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource)); //Sąrašas
            // A click runs CallSarasasList; the lambda wrapper defers the call until click time.
            sarasasButton = new Lazy<IUiControl>(() => GetDocumentButton(Fendezo.Klevas.Lang.GetString("Sarasas"), () => CallSarasasList())); //Sąrašas
            // dataSource.VdSender is read when the group is first created, so the group wraps
            // whichever sub-record the row holds at that moment.
            senderControls = new Lazy<CompanyInputControls<VDHeaderClass>>(() => new CompanyInputControls<VDHeaderClass>(dataSource.VdSender, this)); //Siuntėjas
            receiverControls = new Lazy<CompanyInputControls<VDHeaderClass>>(() => new CompanyInputControls<VDHeaderClass>(dataSource.VdReceiver, this)); //Gavejas
            declarantControls = new Lazy<CompanyInputControls<VDHeaderClass>>(() => new CompanyInputControls<VDHeaderClass>(dataSource.VdDeclarant, this)); //Deklaravejas
            tarnybinisTextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.ServiceField1)); //Tarnybinis
            tarnybinis2TextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.ServiceField2)); //Tarnybinis telefono numeris ir el.pašto adresas
            // A click runs UpdateVDbyBD, which refills the row and then refreshes the screen.
            updateDataByBDButton = new Lazy<IUiControl>(() => GetDocumentButton(Fendezo.Klevas.Lang.GetString("UpdateVDbyBD"), () => UpdateVDbyBD())); //Surasyti pagal JDBF
            v03kPicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.DeliveryTermsCode2));
            v03TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.DeliveryTermsCode));
            v04TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.InvoiceNumberAndDate));
            v05TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.ContractNumberAndDate1));
            v051TextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.ContractNumberAndDate2));
            v06TTextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.PreviousSolutioNoAndDate));
            v071TextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.Remarks11));
            v072TextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.Remarks12));
            // This is the only checkbox in the 07 to 09 groups that subscribes to
            // ValueChangedEvent. The handler ignores its sender and runs ChangedStatus on every
            // change, checking or unchecking.
            v07AQCheckBox = new Lazy<IUiBindableControl>(() =>
            {
                var result = GetDocumentCheckBox(dataSource.Is07AQ);
                result.ValueChangedEvent += (sender) => ChangedStatus();
                return result;
            }); //ValueChangedEvent! 
            v07AQNCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Not07AQ));
            v07BQCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Is07BQ));
            v07BQNCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Not07BQ));
            v07CQCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Is07CQ));
            v07CQNCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Not07CQ));
            v08AQCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Is08AQ));
            v08AQNCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Not08AQ));
            v08BQCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Is08BQ));
            v08BQNCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Not08BQ));
            v081TTextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.Remarks21));
            v082TTextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.Remarks22));
            v083TTextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.Remarks23));
            v09AQCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Is09AQ));
            v09AQNCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Not09AQ));
            v09BQCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Is09BQ));
            v09BQNCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.Not09BQ));
            v091TTextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.Remarks31));
            v092TTextBox = new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.Remarks32));
            // The choice is made once, when the control is first created. If Additional is 0, the
            // field shows a caption with the localized NERA text. Any other value, for example 3,
            // gives a view box bound to Additional. Because Lazy caches the result, a later change
            // to Additional does not swap one kind of control for the other.
            v10ATextBox = new Lazy<IUiBindableControl>(() =>
            {
                if (dataSource.Additional.Value == 0)
                {
                    // The caption text box has BindValue set to a fixed localized string, so it
                    // never reflects the data row.
                    var result = Factory.UserInterface.TextBoxes.CaptionTextBox;
                    result.BindValue = Fendezo.Klevas.Lang.GetString("NERA");
                    return result;
                }
                return GetDocumentViewTextBox(dataSource.Additional);
            });  //=SET1,D; 
            // The D54 and D14L boxes are built with the view helper, and UpdateScreenElements
            // rebinds three of them after a refill.
            d54VTextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(dataSource.Place));
            d54DTextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(dataSource.Date));
            d54ATTextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(dataSource.DeclarantRepresentativeTitle1));
            d54PTextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(dataSource.DeclarantRepresentativeTitle2));
            d14LTextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(dataSource.DeclarantCertificateNo));
            // Visibility is set in UpdateScreenElements, which shows this caption only when
            // DeclarantCertificateNo is not blank.
            dTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Fendezo.Klevas.Lang.GetString("PazymejimoNr")));
            // This box uses the plain text box helper, unlike the view boxes above it.
            d54ATextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.DeclarantRepresentativeTitle3)); //@1 svarbu UpdatePrintableValue
            // Every checkbox in this group gets the same extra arguments, 8 and 15. Each caption
            // beside it gets 8.
            chaCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.IsA, 8, 15)); //CheckBox svarbu @SET!
            chaTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Fendezo.Klevas.Lang.GetString("(a)vienasIsAsmenu"), 8)); //CheckBox svarbu @SET!
            chbCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.IsB, 8, 15)); //CheckBox svarbu @SET!
            chbTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Fendezo.Klevas.Lang.GetString("(b)jieYraJuridiskai"), 8)); //CheckBox svarbu @SET!
            chcCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.IsC, 8, 15)); //CheckBox svarbu @SET!
            chcTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Fendezo.Klevas.Lang.GetString("(c)VienasIsAsmenu"), 8)); //CheckBox svarbu @SET!
            chdCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.IsD, 8, 15)); //CheckBox svarbu @SET!
            chdTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Fendezo.Klevas.Lang.GetString("(d)VienasIsAsmenuTiesiogiaiArNetiesiogiai"), 8)); //CheckBox svarbu @SET!
            cheCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.IsE, 8, 15)); //CheckBox svarbu @SET!
            cheTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Fendezo.Klevas.Lang.GetString("(e)VienasIsKontroliuojaKita"), 8)); //CheckBox svarbu @SET!
            chfCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.IsF, 8, 15)); //CheckBox svarbu @SET!
            chfTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Fendezo.Klevas.Lang.GetString("(f)AbuAsmenisKontroliuoja"), 8)); //CheckBox svarbu @SET!
            chgCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.IsG, 8, 15)); //CheckBox svarbu @SET!
            chgTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Fendezo.Klevas.Lang.GetString("(g)AbuAsmenysKontroliuojaTreciaji"), 8)); //CheckBox svarbu @SET!
            chhCheckBox = new Lazy<IUiBindableControl>(() => GetDocumentCheckBox(dataSource.IsH, 8, 15)); //CheckBox svarbu @SET!
            chhTextBox = new Lazy<IUiControl>(() => GetDocumentCaption(Fendezo.Klevas.Lang.GetString("(h)AbuAsmenysYra"), 8)); //CheckBox svarbu @SET!
        }

        /// <summary>
        /// Runs on every value change of the first 07 checkbox and keeps Is07AQFormFilled in line
        /// with it. When the box is checked, the additional form opens as a modal dialog, and the
        /// flag becomes true only if the dialog returns 1; a return of 0 or any other value sets
        /// false. Unchecking always resets the flag to false. Checking the box again reopens the
        /// dialog.
        /// </summary>
        private void ChangedStatus()
        {
            if (dataSource.Is07AQ.Value)
            {
                var v07AQForm = new v07AQAdditionalUiModelForm();
                // Initialize has to run before GetControl, because the form is given this
                // controller as context before its control is requested.
                v07AQForm.Initialize(this, false);
                // The control is cast to IUiForm so that edit mode can be set and the form shown
                // as a dialog.
                var v07Aaq = (IUiForm)v07AQForm.GetControl();
                v07Aaq.IsEditMode = true;
                dataSource.Is07AQFormFilled.Value = v07Aaq.UiShowDialog() == 1;
            }
            else
            {
                dataSource.Is07AQFormFilled.Value = false;
            }
        }

        private void UpdateVDbyBD()
        {
            // The row being filled is reached through dataSource.Bd.VDHeader and is filled from
            // dataSource.Bd.Header, with clean set to true.
            dataSource.Bd.VDHeader.FillByBD(dataSource.Bd.Header, clean: true); //1 svarbu Ar clean informuoja apie užpildoma 54 lentele
            // Without this refresh, the certificate caption and the rebound view boxes would go on
            // showing the values from before the fill.
            UpdateScreenElements();
        }

        /// <summary>
        /// The steps run in a fixed order: base refresh, then the company groups, then visibility
        /// and bindings, and the state-changed notification last. Reading SenderControls or
        /// ReceiverControls here creates those groups if they do not exist yet.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            SenderControls.UpdateScreenElements();
            ReceiverControls.UpdateScreenElements();

            // The caption shows only for a non-blank number. For example, "   " or null hides it,
            // and "123" shows it.
            DTextBox.Visible = (!string.IsNullOrWhiteSpace(base.DataSource.DeclarantCertificateNo.Value));
            // These view boxes are rebound explicitly because UpdateVDbyBD can change their source
            // fields behind them.
            D14LTextBox.UpdateBinding();
            D54ATTextBox.UpdateBinding();
            D54PTextBox.UpdateBinding();
            (DTextBox as IUiBindableControl)?.UpdateBinding();  //@1 Svarbu

            // Raised after every refresh step, so listeners see the controls in their updated
            // state.
            OnDocumentStateChanged(this);
        }

        /// <summary>
        /// Does nothing beyond the base default constructor.
        /// </summary>
        public VdHeaderUiModelController()
        {
        }

        /// <summary>
        /// Rebinds only the 03k picker, so callers can refresh it without a full
        /// UpdateScreenElements.
        /// </summary>
        public void UpdateBindings()
        {
            V03kPicker.UpdateBinding();
        }


        /// <summary>
        /// Hands the factory and the data row to the base controller; the control lambdas later
        /// read dataSource and Factory from it.
        /// </summary>
        public VdHeaderUiModelController(Factory factory, Klevas.Core.Orm.IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    }
}
