/*
 * Builds the lazily created UI controls for a company record's edit screen and wires them to the
 * UserDBOrmEntityRow passed in as DataSource. InitializeControls runs the base setup, hooks the
 * row's address-form request and the document-state event, and builds the shared
 * CompanyInputControls. It then assigns one Lazy factory per control, so each control is created
 * only when its property is first read. UpdateScreenElements, the EORI value-change handler and
 * the document-state handler keep the warning box and address bindings in step with the row.
 * OpenDocuments and OpenGuarantee show list dialogs and then refresh the matching count boxes.
 */
using System;
using System.Data;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;

using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;


namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgaUiModelController : Classification.ClassificationUiModelController
    {
        /// <summary>
        /// Each field holds a Lazy that is assigned only in InitializeControls, so reading the
        /// matching property before that call throws NullReferenceException on the null field;
        /// after it, the first read runs the factory and later reads return the same control.
        /// </summary>
        private Lazy<UiModelControl> kodasTextBox;
        private Lazy<UiModelControl> imonesTipasComboBox;
        private Lazy<UiModelControl> pvmKodasTextBox;
        private Lazy<UiModelControl> eoriKodasTextBox;
        private Lazy<UiModelControl> tirKnygelesTuretojoIdTextBox;
        private Lazy<UiModelControl> aeoStatusoKodasTextBox;
        private Lazy<UiModelControl> iossTextBox;
        private Lazy<UiModelControl> pavadinimas1EiluteTextBox;
        private Lazy<UiModelControl> pavadinimas2EiluteTextBox;
        private Lazy<UiModelControl> adresas1EiluteTextBox;
        private Lazy<UiModelControl> adresas2EiluteTextBox;
        private Lazy<UiModelControl> streetTextBox;
        private Lazy<UiModelControl> cityTextBox;
        private Lazy<UiModelControl> countryPicker;
        private Lazy<UiModelControl> zipTextBox;
        private Lazy<UiModelControl> telefonasTextBox;
        private Lazy<UiModelControl> meilasTextBox;
        private Lazy<UiModelControl> vadovasTextBox;
        private Lazy<UiModelControl> telefonasVadovoTextBox;
        private Lazy<UiModelControl> bankoSaskaitaTextBox;
        private Lazy<UiModelControl> bankoPavadinimas1EiluteTextBox;
        private Lazy<UiModelControl> bankoPavadinimas2EiluteTextBox;

        private Lazy<IUiBindableControl> atstovoPavadinimasTextBox;
        private Lazy<IUiBindableControl> atstovoPareigosTextBox;
        private Lazy<UiModelControl> atstovoPavadinimasUzsTextBox;
                
        private Lazy<UiModelControl> bankoKodasTextBox;
        private Lazy<UiModelControl> atstovoAsmensKodasTextBox;
        private Lazy<UiModelControl> atstovoPasoKodasTextBox;
        private Lazy<UiModelControl> atstovoPazymejimoNrTextBox;
        private Lazy<UiModelControl> muitVartPicker;
        private Lazy<UiModelControl> atstovoTelefonasTextBox;
        private Lazy<UiModelControl> atstovoMeilasTextBox;
        
        private Lazy<IUiControl> dokumentaiButton;
        private Lazy<IUiControl> garantijosButton;
        private Lazy<UiModelControl> guaranteeCountViewBox;
        private Lazy<UiModelControl> documentsCountViewBox;

        private Lazy<UiModelControl> pastabosTextBox;
        private Lazy<UiModelControl> pastabosUzsTextBox;
        private Lazy<UiModelControl> pastabosDekTextBox;

        private Lazy<UiModelControl> warningTextBox;

        /// <summary>
        /// Shared company input controls built from the row's Company; many of the factories below
        /// read them through CompanyControls, so this must be assigned before any of those Lazy
        /// values is read.
        /// </summary>
        private Customs.Bd.CompanyInputControls<Classification.ClassificationOrmEntityRow> companyControls;


        public UiModelControl KodasTextBox => kodasTextBox.Value;
        public UiModelControl ImonesTipasComboBox => imonesTipasComboBox.Value;
        public UiModelControl PvmKodasTextBox => pvmKodasTextBox.Value;
        public UiModelControl EoriKodasTextBox => eoriKodasTextBox.Value;
        public UiModelControl TirKnygelesTuretojoIdTextBox => tirKnygelesTuretojoIdTextBox.Value;
        public UiModelControl AeoStatusoKodasTextBox => aeoStatusoKodasTextBox.Value;
        public UiModelControl IossTextBox => iossTextBox.Value;
        public UiModelControl Pavadinimas1EiluteTextBox => pavadinimas1EiluteTextBox.Value;
        public UiModelControl Pavadinimas2EiluteTextBox => pavadinimas2EiluteTextBox.Value;
        public UiModelControl Adresas1EiluteTextBox => adresas1EiluteTextBox.Value;
        public UiModelControl StreetTextBox => streetTextBox.Value;
        public UiModelControl CityTextBox => cityTextBox.Value;
        public UiModelControl CountryPicker => countryPicker.Value;
        public UiModelControl ZipTextBox => zipTextBox.Value;
        public UiModelControl Adresas2EiluteTextBox => adresas2EiluteTextBox.Value;
        public UiModelControl TelefonasTextBox => telefonasTextBox.Value;
        public UiModelControl MeilasTextBox => meilasTextBox.Value;
        public UiModelControl VadovasTextBox => vadovasTextBox.Value;
        public UiModelControl TelefonasVadovoTextBox => telefonasVadovoTextBox.Value;
        public UiModelControl BankoSaskaitaTextBox => bankoSaskaitaTextBox.Value;
        public UiModelControl BankoPavadinimas1EiluteTextBox => bankoPavadinimas1EiluteTextBox.Value;
        public UiModelControl BankoPavadinimas2EiluteTextBox => bankoPavadinimas2EiluteTextBox.Value;

        public IUiBindableControl AtstovoPavadinimasTextBox => atstovoPavadinimasTextBox.Value;
        
        public UiModelControl AtstovoPavadinimasUzsTextBox => atstovoPavadinimasUzsTextBox.Value;
        
        public UiModelControl BankoKodasTextBox => bankoKodasTextBox.Value;
        public UiModelControl AtstovoAsmensKodasTextBox => atstovoAsmensKodasTextBox.Value;
        public UiModelControl AtstovoPasoKodasTextBox => atstovoPasoKodasTextBox.Value;
        public UiModelControl AtstovoPazymejimoNrTextBox => atstovoPazymejimoNrTextBox.Value;
        public UiModelControl MuitVartPicker => muitVartPicker.Value;
        public UiModelControl AtstovoTelefonasTextBox => atstovoTelefonasTextBox.Value;
        public UiModelControl AtstovoMeilasTextBox => atstovoMeilasTextBox.Value;
       
        public IUiControl DokumentaiButton => dokumentaiButton.Value;
        public IUiControl GarantijosButton => garantijosButton.Value;
        public UiModelControl GuaranteeCountViewBox => guaranteeCountViewBox.Value;
        public UiModelControl DocumentsCountViewBox => documentsCountViewBox.Value;

        public UiModelControl PastabosTextBox => pastabosTextBox.Value;
        public UiModelControl PastabosUzsTextBox => pastabosUzsTextBox.Value;
        public UiModelControl PastabosDekTextBox => pastabosDekTextBox.Value;

        public UiModelControl WarningTextBox => warningTextBox.Value;

        public Customs.Bd.CompanyInputControls<Classification.ClassificationOrmEntityRow> CompanyControls => companyControls;
        

        /// <summary>
        /// Runs the base setup first, then reads DataSource as UserDBOrmEntityRow, so every step
        /// below expects that row type; the Lazy factories capture this row and the controls rather
        /// than building anything yet.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
           
            var orgaEntityOrmEntityRow = DataSource as UserDBOrmEntityRow;

            orgaEntityOrmEntityRow.Company.AeoCode.AlwaysShow = true;

            // Whenever the row asks for an address form, an address edit form is shown as a dialog
            // anchored to the first address line's screen rectangle; Cancel is cleared only after
            // ShowDialog returns.
            orgaEntityOrmEntityRow.Company.AddressFormRequest += args =>
            {
                UiSystem.ShowDialog(() =>
                    {
                        args.Area = Adresas1EiluteTextBox.Edit.ScreenRectangle;
                        var address = new Customs.Bd.AddressEditUiModelForm();
                        address.Initialize(UiSystem.Instance.Factory, args);
                        return address.GetControl() as IUiForm;
                    }
                );
                args.Cancel = false;
            };
            // Subscribed before the controls exist; the handler reads the two address line
            // properties, so it forces their Lazy creation on the first state change.
            DocumentStateChanged += OrgaUiModelController_DocumentStateChanged;
            companyControls = new Customs.Bd.CompanyInputControls<Classification.ClassificationOrmEntityRow>((DataSource as UserDBOrmEntityRow).Company, this);

            // The numbers are widths handed to the helper, and the last flags are passed through
            // as they stand; zip and country pass a width of 0.
            kodasTextBox            = new Lazy<UiModelControl>(()=> GetModelControlWithFieldCaption("kodas",        CompanyControls.CodeTextBox,        140, true));
            imonesTipasComboBox     = new Lazy<UiModelControl>(()=> GetEnumPicker<CompanyType>("Statusas", DataSource, nameof(CompanyType), type => type.GetName(),    140, true));
            pvmKodasTextBox         = new Lazy<UiModelControl>(()=> GetModelControlWithFieldCaption("bapvm",        CompanyControls.VatCodeTextBox,     140, true));
            eoriKodasTextBox        = new Lazy<UiModelControl>(()=> GetModelControlWithFieldCaption("imek_kod",     CompanyControls.EoriNrTextBox,      140, true));
            iossTextBox             = new Lazy<UiModelControl>(()=> GetModelControlEx("IOSS",           () => CompanyControls.IossTextBox,                        false, false, 100));
            tirKnygelesTuretojoIdTextBox = new Lazy<UiModelControl>(()=> GetTextBox("tir_id",               140, true, true));
            aeoStatusoKodasTextBox  = new Lazy<UiModelControl>(()=> GetModelControlWithFieldCaption("aeo_stat", CompanyControls.AeoCodePicker,  55, true));
            
            pavadinimas1EiluteTextBox = new Lazy<UiModelControl>(()=> GetModelControlWithFieldCaption("pavad1",    CompanyControls.Title1TextBox,      475, false));
            pavadinimas2EiluteTextBox = new Lazy<UiModelControl>(()=> GetModelControlWithFieldCaption("pavad2",    CompanyControls.Title2TextBox,      475, false));
            adresas1EiluteTextBox     = new Lazy<UiModelControl>(()=> GetModelControlWithFieldCaption("adres1",    CompanyControls.Address1TextBox,    341, true));
            adresas2EiluteTextBox     = new Lazy<UiModelControl>(()=> GetModelControlWithFieldCaption("adres2",    CompanyControls.Address2TextBox,    321, false));
            streetTextBox             = new Lazy<UiModelControl>(()=> GetModelControlEx("GatveNr",       () => companyControls.StreetTextBox,                      false, false, 460));
            cityTextBox               = new Lazy<UiModelControl>(()=> GetModelControlEx("Miestas",       () => companyControls.CityTextBox,                        false, false, 288));
            zipTextBox                = new Lazy<UiModelControl>(()=> GetModelControlEx("Indeksas",      () => companyControls.ZipTextBox,                         false, false, 0));
            countryPicker             = new Lazy<UiModelControl>(()=> GetModelControlEx("Salis",         () => companyControls.CountryPicker,                      false, false, 0));
            telefonasTextBox        = new Lazy<UiModelControl>(()=> GetTextBox("telef",             134, true, true));
            meilasTextBox           = new Lazy<UiModelControl>(()=> GetTextBox("email",             134, true, true));
            vadovasTextBox          = new Lazy<UiModelControl>(()=> GetTextBox("vadov",             134, true, true));
            telefonasVadovoTextBox  = new Lazy<UiModelControl>(()=> GetTextBox("telva",             134, true, true));
            bankoSaskaitaTextBox    = new Lazy<UiModelControl>(()=> GetTextBox("basas",             170, true, true));
            bankoPavadinimas1EiluteTextBox = new Lazy<UiModelControl>(()=> GetTextBox("bapav1",     405, true, true));
            bankoPavadinimas2EiluteTextBox = new Lazy<UiModelControl>(()=> GetTextBox("bapav2",     405, false, true));
            bankoKodasTextBox       = new Lazy<UiModelControl>(()=> GetTextBox("bakod",             81, true, true));
            dokumentaiButton        = new Lazy<IUiControl>(()=> GetButton(Lang.GetString("DocumentsButton"), () => OpenDocuments(), 77, 0));
            garantijosButton        = new Lazy<IUiControl>(()=> GetButton(Lang.GetString("GuaranteesButton"), () => OpenGuarantee(), 77, 0));
            // Both count boxes are 15 wide and bound by property name to the row's count text, and
            // OpenDocuments and OpenGuarantee refresh them after their dialogs.
            guaranteeCountViewBox   = new Lazy<UiModelControl>(()=> { 
                var res = GetControl(nameof(GuaranteeCountViewBox), "", Factory.UserInterface.TextBoxes.CaptionTextBox, Factory.UserInterface.TextBoxes.CaptionTextBox);
                res.Width = 15;
                res.SetBinding(orgaEntityOrmEntityRow, "GuaranteeCountText");
                return res;
                });
            documentsCountViewBox   = new Lazy<UiModelControl>(()=> {
                var res = GetControl(nameof(DocumentsCountViewBox), "", Factory.UserInterface.TextBoxes.CaptionTextBox, Factory.UserInterface.TextBoxes.CaptionTextBox);
                res.Width = 15;
                res.SetBinding(orgaEntityOrmEntityRow, "DocumentsCountText");
                return res;
                });
            // The two bindable boxes come from GetTextBoxFree and are typed as IUiBindableControl,
            // not UiModelControl like the rest.
            atstovoPavadinimasTextBox     = new Lazy<IUiBindableControl>(()=> { var res = GetTextBoxFree("atsto",       300, true); 
                                                                                
                                                                                return res; });
            atstovoPareigosTextBox        = new Lazy<IUiBindableControl>(()=> { var res = GetTextBoxFree("atstopar",    300, true);   return res; });
            atstovoAsmensKodasTextBox     = new Lazy<UiModelControl>(()=> GetTextBox("atkod",         150, true, true));
            atstovoPasoKodasTextBox       = new Lazy<UiModelControl>(()=> GetTextBox("atpas",         150, true, true));
            // The row's concrete type picks the layout: orgalie and orgadek rows both get a
            // 150-wide box with both flags true, and any other row gets an 87-wide box with both
            // flags false.
            if (DataSource is Organizacijos.orgalie)
                atstovoPazymejimoNrTextBox = new Lazy<UiModelControl>(() => GetTextBox("liudn", 150, true, true));
            else if (DataSource is Organizacijos.orgadek)
                atstovoPazymejimoNrTextBox = new Lazy<UiModelControl>(() => GetTextBox("liudn", 150, true, true));
            else
                atstovoPazymejimoNrTextBox = new Lazy<UiModelControl>(() => GetTextBox("liudn", 87, false, false));
            muitVartPicker = new Lazy<UiModelControl>(()=> GetModelControlWithFieldCaption("vart_kod", CompanyControls.UserCodePicker, 40, true));
            atstovoTelefonasTextBox       = new Lazy<UiModelControl>(()=> GetTextBox("attel",         150, true, true));
            atstovoMeilasTextBox          = new Lazy<UiModelControl>(()=> GetTextBox("atemail",       150, true, true));
            
            // All three boxes bind to the same "pasta" field at different sizes, 210x128, 200x290
            // and 300x200; only the first two are made resizable.
            pastabosTextBox = new Lazy<UiModelControl>(()=> { var res = GetEditBox("pasta", 210, 128, false); res.Resizable = true; return res;});
            pastabosUzsTextBox = new Lazy<UiModelControl>(()=> { var res =  GetEditBox("pasta", 200, 290, false); res.Resizable = true;  return res;});
            pastabosDekTextBox = new Lazy<UiModelControl>(()=> { var res =  GetEditBox("pasta", 300, 200, false);return res;});
            // Reuses the "atsto" field shown by atstovoPavadinimasTextBox, but through GetTextBox
            // at width 365.
            atstovoPavadinimasUzsTextBox  = new Lazy<UiModelControl>(()=> GetTextBox("atsto",                 365, false, false));

            // Reading Value here builds the EORI control at once instead of lazily, so its factory
            // runs now and needs companyControls from above; each later change reruns
            // UpdateScreenElements, which reads warningTextBox, so that Lazy must be assigned
            // before the first change arrives.
            eoriKodasTextBox.Value.ValueChanged += (e) => UpdateScreenElements();
            
            warningTextBox = new Lazy<UiModelControl>(()=> {
                // The inner edit box is bound to the row's LogicWarning at 300x46, then wrapped
                // with a caption from the "WarningForLogicControl" string, shown outside the first
                // column.
                var text = GetBindableControl(orgaEntityOrmEntityRow, nameof(orgaEntityOrmEntityRow.LogicWarning), () => Factory.UserInterface.TextBoxes.EditBox, new System.Drawing.Size(300, 46), true);
                var res = GetControl(nameof(orgaEntityOrmEntityRow.LogicWarning), Lang.GetString("WarningForLogicControl"), text, text);
                res.Width = 300;
                res.HasCaption = true;
                res.Height = 46;
                res.IsCaptionInFirstColumn = false;
                return res;
                });
        }

        /// <summary>
        /// After the base update, the warning box is put in edit mode only when the row's imek_kod
        /// is non-empty; for example an empty or null code sets IsEditMode to false and any code of
        /// at least one character sets it to true.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();

            // The cast result is used without a check, so a DataSource of any other type throws
            // here.
            var orga = DataSource as UserDBOrmEntityRow;

            // Reading Value creates the warning control if it does not exist yet.
            warningTextBox.Value.IsEditMode = !string.IsNullOrEmpty(orga.imek_kod);
        }

        /// <summary>
        /// Re-reads both address line bindings from the row whenever the document state changes, so
        /// values set outside the text boxes are shown.
        /// </summary>
        private void OrgaUiModelController_DocumentStateChanged(object sender, EventArgs e)
        {
            (Adresas1EiluteTextBox.Control as IBindable).UpdateBinding();
            (Adresas2EiluteTextBox.Control as IBindable).UpdateBinding();
        }

        /// <summary>
        /// Shows the documents list in a dialog whose descriptor is built from the row's Documents
        /// view when the form asks for it, then refreshes the documents count binding so the box
        /// shows the count after any edits.
        /// </summary>
        private void OpenDocuments()
        {
            UiSystem.ShowDialog(() =>
            {
                var form = new ReferenceListUiModelForm<Classification.Dokumentai.orgadok>(Lang.GetString("DocumentsButton"), () => new OrgaDokUiModelListDescriptor((DataSource as UserDBOrmEntityRow).Documents.View));
                form.Initialize(UiSystem.Instance.Factory);
                var result = form.GetControl() as IUiForm;

                return result;
            });
            DocumentsCountViewBox.UpdateBinding();
        }

        /// <summary>
        /// Works like OpenDocuments but over the row's Guarantees view, with a title from the
        /// "Garantijos" string; the guarantee count binding is refreshed afterwards.
        /// </summary>
        private void OpenGuarantee()
        {
            UiSystem.ShowDialog(() =>
            {
                var form = new ReferenceListUiModelForm<Organizacijos.orgagar>(Lang.GetString("Garantijos"), () => new OrgaGarUiModelListDescriptor((DataSource as UserDBOrmEntityRow).Guarantees.View));
                form.Initialize(UiSystem.Instance.Factory);
                var result = form.GetControl() as IUiForm;

                return result;
            });
            GuaranteeCountViewBox.UpdateBinding();
        }

        /// <summary>
        /// Backing field for GarRecord; null means the default reference item is built on the next
        /// read.
        /// </summary>
        private DocumentReferenceItem<string> garRecordField = null;

        /// <summary>
        /// The getter builds a reference item for orgagar on first read, using "cgrn" and "cnumer"
        /// as it stands, and then returns that same instance; the setter replaces it, and setting
        /// null makes the next read build a fresh default.
        /// </summary>
        public DocumentReferenceItem<string> GarRecord
        {
            get
            {
                if (garRecordField == null)
                    garRecordField = new DocumentReferenceItem<string>(typeof(Organizacijos.orgagar), "cgrn", null,
                        string.Empty, null, "cnumer");

                return garRecordField;
            }
            set => garRecordField = value;
        }                               

        public IUiBindableControl AtstovoPareigosTextBox => atstovoPareigosTextBox.Value;

        /// <summary>
        /// The parameterless constructor sets no factory or data source; InitializeControls needs a
        /// UserDBOrmEntityRow as DataSource before it runs.
        /// </summary>
        public OrgaUiModelController()
        {
        }

        /// <summary>
        /// Passes the factory and the row to the base controller, which holds them as Factory and
        /// DataSource for InitializeControls.
        /// </summary>
        public OrgaUiModelController(Factory factory, UserDBOrmEntityRow dataSource) : base(factory, dataSource)
        {
        }
    }
}
