/*
 * Builds and coordinates the editing controls for a settings row implementing ITraderParameters:
 * server address, proxy options, the Tin value with F3/F4 list pickers, a signing certificate,
 * credentials, refresh options, customs office and several activation flags. Each control is
 * created by a lazy factory registered in the constructor and bound to a property of dataSource,
 * so edits go straight into the row. The proxy, Windows-proxy and active check boxes call
 * UpdateScreenElements on change, which refreshes bindings and turns editing on or off for the
 * controls that depend on them. The constructor ends with that same call, which also creates most
 * of the lazy controls. Certificate actions are reached through a context menu opened by the
 * button beside the certificate picker, and they act on the thumbprint held in SignCert.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Basic;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Mdas;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Controls.PasswordUiModelForm;

namespace Fendezo.Muitine.Emv.Messages
{
    /// <summary>
    /// T must be an ORM row that also exposes the ITraderParameters properties bound below, such as
    /// IsProxyUsed, ProxyWindows, IsActive, Tin and SignCert, and must have a public parameterless
    /// constructor.
    /// </summary>
    public class TraderParametersUiModelController<T> : MuitineUiModelController<T> where T : Klevas.Core.Orm.IOrmDataRow, Muitine.Core.Messages.ITraderParameters, new()
    {		
        /// <summary>
        /// Each Lazy wraps a factory that builds, binds and sizes one control the first time its
        /// public property is read. Reading a property before the factory exists, as on an instance
        /// made with the parameterless constructor, throws NullReferenceException.
        /// </summary>
        Lazy<UiModelControl> serviceAddressTextBox;
        Lazy<UiModelControl> useProxyCheckBox;
        Lazy<UiModelControl> proxyAddressTextBox;
        Lazy<UiModelControl> proxyUserTextBox;
        Lazy<UiModelControl> proxyPasswordTextBox;
        Lazy<UiModelControl> useWindowsProxyCheckBox;
        Lazy<UiModelControl> proxyBypassCheckBox;
        Lazy<UiModelControl> tinTextBox;
        Lazy<UiModelControl> sslCertTextBox;
        Lazy<UiModelControl> userTextBox;
        Lazy<UiModelControl> passwordTextBox;
        Lazy<UiModelControl> listRefreshIntervalTextBox;
        Lazy<UiModelControl> newRecordsUpCheckBox;
        Lazy<UiModelControl> automaticRefreshCheckBox;
        Lazy<UiModelControl> isActiveCheckBox;
        /// <summary>
        /// These three hold plain check boxes typed as IUiControl rather than UiModelControl,
        /// because they are not wrapped through GetControl.
        /// </summary>
        Lazy<IUiControl> iMDASActivateCheckBox;
        Lazy<IUiControl> nTKSActivateCheckBox;
        Lazy<IUiControl> gVSActivateCheckBox;
        Lazy<UiModelControl> showDocumentInHTMLcheckBox;
        Lazy<UiModelControl> customsPicker;
        Lazy<UiModelControl> userForMessageTextBox;
        /// <summary>
        /// Reference item behind CustomsPicker; it reads and writes DataSource.CustomsOffice
        /// through the getter and setter lambdas given in the constructor.
        /// </summary>
        CalculatedReferenceDocumentItem<string> customsReference;
        /// <summary>
        /// Filled in only when the SslCertTextBox factory runs; UpdateUi checks it for null before
        /// use.
        /// </summary>
        IUiBindableControl certificatePickerControl;

        public UiModelControl ServiceAddressTextBox { get => serviceAddressTextBox.Value; }
        public UiModelControl UseProxyCheckBox { get => useProxyCheckBox.Value; }
        public UiModelControl ProxyAddressTextBox { get => proxyAddressTextBox.Value; }
        public UiModelControl ProxyUserTextBox { get => proxyUserTextBox.Value; }
        public UiModelControl ProxyPasswordTextBox { get => proxyPasswordTextBox.Value; }
        public UiModelControl UseWindowsProxyCheckBox { get => useWindowsProxyCheckBox.Value; }
        public UiModelControl ProxyBypassCheckBox { get => proxyBypassCheckBox.Value; }
        public UiModelControl TinTextBox { get => tinTextBox.Value; }
        public UiModelControl SslCertTextBox { get => sslCertTextBox.Value; }
        public UiModelControl UserTextBox { get => userTextBox.Value; }
        public UiModelControl PasswordTextBox { get => passwordTextBox.Value; }
        public UiModelControl ListRefreshIntervalTextBox { get => listRefreshIntervalTextBox.Value; }
        public UiModelControl NewRecordsUpCheckBox { get => newRecordsUpCheckBox.Value; }
        public UiModelControl AutomaticRefreshCheckBox { get => automaticRefreshCheckBox.Value; }
        public UiModelControl IsActiveCheckBox { get => isActiveCheckBox.Value; }
        public IUiControl IMDASActivateCheckBox { get => iMDASActivateCheckBox.Value; }
        public IUiControl NTKSActivateCheckBox { get => nTKSActivateCheckBox.Value; }
        public IUiControl GVSActivateCheckBox { get => gVSActivateCheckBox.Value; }
        public UiModelControl ShowDocumentInHTMLcheckBox { get => showDocumentInHTMLcheckBox.Value; }
        public UiModelControl CustomsPicker { get => customsPicker.Value; }
        public UiModelControl UserForMessageTextBox { get => userForMessageTextBox.Value; }

        /// <summary>
        /// Leaves every Lazy field null, so the control properties and UpdateScreenElements work
        /// only on instances built with the other constructor.
        /// </summary>
        public TraderParametersUiModelController() {}

        public TraderParametersUiModelController(Factory factory, Klevas.Core.Orm.IOrmDataRow dataEngine) : base(factory, dataEngine)
        {
            // The controller as a whole starts in edit mode; the edit mode of single controls is
            // then set by UpdateScreenElements.
            this.IsEditMode = true;

            // The server address starts read-only and is skipped by Tab, so it cannot be changed
            // by accident.
            serviceAddressTextBox = new Lazy<UiModelControl>(() => { 
                var control = GetControl("serviceAddressTextBox", Lang.GetString("Server") + ":", Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                control.HasCaption = false;
                control.SetBinding(dataSource, "ServiceAddress");
                control.IsEditMode = true;
                control.Control.ReadOnly = true;
                control.Control.TabStop = false;
                // Pressing Ctrl+F12 in the field makes it writable for the rest of the control's
                // life; nothing in this class sets ReadOnly back to true.
                control.Control.KeyUpped += (sender, e) => 
                {
                    var e1 = e as KeyPressedEventArgs; 
                    if (e1.Control && e1.KeyPressedChar == "F12")
                        control.Control.ReadOnly = false;		
                };				
                control.Width = 400;
                return control;
            });

            useProxyCheckBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("useProxyCheckBox", Lang.GetString("NaudotiProxyServeri"), Factory.UserInterface.CheckBoxes.CheckBox, Factory.UserInterface.CheckBoxes.CheckBox);
                result.HasCaption = true;
                result.SetBinding(dataSource, nameof(dataSource.IsProxyUsed));
                // Turning proxy use on or off changes which proxy fields are editable, so the
                // screen state is recomputed at once.
                result.ValueChanged += (e) => { UpdateScreenElements(); };
                return result;
            });
            
            useWindowsProxyCheckBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("useWindowsProxyCheckBox", Lang.GetString("NaudotiWindowsProxyServeri"),
                    Factory.UserInterface.CheckBoxes.CheckBox, Factory.UserInterface.CheckBoxes.CheckBox);
                result.HasCaption = true;
                result.SetBinding(dataSource, nameof(dataSource.ProxyWindows));
                // The Windows-proxy choice decides whether the manual address, user and password
                // fields are editable, so it also triggers a recompute.
                result.ValueChanged += (e) => { UpdateScreenElements(); };
                return result;
            });

            proxyBypassCheckBox = new Lazy<UiModelControl>(() =>
            {
                var result = GetControl("proxyBypassCheckBox", Lang.GetString("NenaudotiProxyLokaliemsAdresams"), 
                    Factory.UserInterface.CheckBoxes.CheckBox, Factory.UserInterface.CheckBoxes.CheckBox);
                result.HasCaption = true;
                result.SetBinding(dataSource, nameof(dataSource.ProxyBypass));
                return result;
            });

            proxyAddressTextBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("adresasTextBox", Lang.GetString("Adresas"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                result.HasCaption = false;
                result.SetBinding(dataSource, "ProxyAddress");
                result.Width = 400;
                return result;
            });

            proxyUserTextBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("vartotojasTextBox", Lang.GetString("Vartotojas"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                result.HasCaption = false;
                result.SetBinding(dataSource, "ProxyUser");
                result.Width = 200;
                return result;
            });

            proxyPasswordTextBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("slaptazodisTextBox", Lang.GetString("Slaptazodis"), Factory.UserInterface.TextBoxes.PasswordTextBox, Factory.UserInterface.TextBoxes.PasswordTextBox);
                result.HasCaption = false;
                result.SetBinding(dataSource, "ProxyPassword");
                result.Width = 150;
                return result;
            });

            tinTextBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("eoriTextBox", Lang.GetString("EORI") + ":", Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                result.HasCaption = false;
                result.SetBinding(dataSource, nameof(dataSource.Tin));
                // F3 and F4 in this box open the list pickers handled by TinKeyUpped.
                result.Edit.KeyUpped += TinKeyUpped;
                result.Width = 90;
                return result;
            });

            // Builds a panel that holds the certificate picker on the left and a 50×21 actions
            // button docked right, then wraps the whole panel as one UiModelControl.
            sslCertTextBox = new Lazy<UiModelControl>(() => {
                var container = Factory.UserInterface.Containers.Panel;
                container.AutoSize = false;
                var showActionsButton = GetButton(Lang.GetString("Veiksmai"), ShowActionsContextMenu, new System.Drawing.Size(50, 21));
                var certificatePicker = new CertificatesUiModelPicker();
                certificatePicker.Initialize(Factory);
                // Binds the picker to SignCert, so the thumbprint the preview and export actions
                // use is the one chosen here.
                certificatePicker.SetBinding(dataSource, nameof(dataSource.SignCert));
                // Keeps the picker control in a field so UpdateUi can later clear its certificate
                // list and rebind it.
                this.certificatePickerControl = certificatePicker.GetControl() as IUiBindableControl;
                showActionsButton.UiDockStyle = UiDockStyle.Right;
                certificatePickerControl.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left;
                certificatePickerControl.Location = new System.Drawing.Point(0, 0);
                container.AddControl(certificatePickerControl);
                container.AddControl(showActionsButton);
                // Initial panel width is the picker width plus the button width, at a height of
                // 24.
                container.Size = new System.Drawing.Size(certificatePickerControl.Width + showActionsButton.Width, 24);
                // Keeps the picker filling the space left of the button with a 5-unit gap. For
                // example, a 440-wide panel with the 50-wide button gives the picker 440 − 50 − 5
                // = 385.
                container.SizeChanged += (sender, e) => certificatePickerControl.Width = container.Width - showActionsButton.Width - 5;
                var result = GetControl(nameof(SslCertTextBox), "", container, container);
                result.Width = 440;
                return result;
            });

            userTextBox = new Lazy<UiModelControl>(() => { 
                var result = GetControl("userTextBox", Lang.GetString("Vartotojas"), 
                    Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                result.HasCaption = false;
                result.SetBinding(dataSource, nameof(dataSource.User));
                result.Width = 200;
                return result;
            });

            passwordTextBox = new Lazy<UiModelControl>(() => { 
                var result = GetControl("passwordTextBox", Lang.GetString("Slaptazodis"), 
                    Factory.UserInterface.TextBoxes.PasswordTextBox, Factory.UserInterface.TextBoxes.PasswordTextBox);
                result.HasCaption = false;
                result.SetBinding(dataSource, nameof(dataSource.Password));
                result.Width = 200;
                return result;
            });

            listRefreshIntervalTextBox = new Lazy<UiModelControl>(() => {
                var control = GetControl("listRefreshIntervalTextBox", Lang.GetString("PranesimuTikrinimoDaznis"), 
                Factory.UserInterface.NumberBoxes.IntegerTextBox, Factory.UserInterface.NumberBoxes.IntegerTextBox);
                control.HasCaption = false;
                control.SetBinding(dataSource, "ListRefreshInterval");
                control.Width = 40;
                // Enforces a lower limit of 120 on the interval. An entry of 60 is replaced with
                // 120 in the row, and UpdateBinding shows the corrected value in the box; values
                // of 120 or more are kept as typed.
                control.ValueChanged += (sender) => {
                    if (dataSource.ListRefreshInterval < 120){
                        dataSource.ListRefreshInterval = 120;
                        control.UpdateBinding();
                    }  
                };
                return control;
            });
            
            automaticRefreshCheckBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("AutomaticRefresh", Lang.GetString("AtnaujintiZurnalaAuto"), 
                    Factory.UserInterface.CheckBoxes.CheckBox, Factory.UserInterface.CheckBoxes.CheckBox);
                result.HasCaption = true;
                result.SetBinding(dataSource, nameof(dataSource.AutomaticRefresh));
                return result;
            });
            
            newRecordsUpCheckBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("NewRecordsUp", Lang.GetString("NewRecordsUp"), 
                    Factory.UserInterface.CheckBoxes.CheckBox, Factory.UserInterface.CheckBoxes.CheckBox);
                result.HasCaption = true;
                result.SetBinding(dataSource, nameof(dataSource.NewRecordsUp));
                return result;
            });

            isActiveCheckBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("isActiveEmvCheckBox", Lang.GetString("TRN_GRD_TRNPRODSAR_ACTIVYT"),
                    Factory.UserInterface.CheckBoxes.CheckBox, Factory.UserInterface.CheckBoxes.CheckBox);
                result.HasCaption = true;
                result.SetBinding(dataSource, nameof(dataSource.IsActive));
                // The active flag decides whether the main connection fields are editable, so the
                // screen state is recomputed whenever it changes.
                result.ValueChanged += (e) => { UpdateScreenElements(); };
                return result;
            });

            // Reference into postai keyed on kod_tr; the picker text is written to
            // DataSource.CustomsOffice and read back from it.
            customsReference = new CalculatedReferenceDocumentItem<string>(typeof(postai), "kod_tr", null, "", null, nameof(postai.Value),
                (v) => DataSource.CustomsOffice = v, () => DataSource.CustomsOffice, null, null, null) 
            {
                DefaultFilterGetter = () => "salis = \"LT\"",
                LetEmptyValue = true,
                MaxLength = 8,
                AlwaysPerformValidation = true
            };

            // The factory reads customsReference, which the constructor assigns before any code
            // reads CustomsPicker, since UpdateScreenElements does not touch this picker.
            customsPicker = new Lazy<UiModelControl>(() => {
                var picker = new ClassificationUiModelPickerDescriptor(customsReference, () => {
                    // The picker's text box forces upper case and uses the same 8-character limit
                    // as customsReference.
                    var t = Factory.UserInterface.TextBoxes.UpperCaseTextBox;
                    t.MaxLength = 8;
                    return t;
                });
                picker.Initialize(Factory);
                var pickerControl = picker.GetControl() as IUiBindableControl;
                var result = GetControl("Istaiga", $"{Lang.GetString("MuitinesIstaiga")}:", pickerControl, pickerControl);
                result.Width = 80;
                result.IsEditMode = true;
                return result;
            });

            userForMessageTextBox = new Lazy<UiModelControl>(() => {
                var result = GetControl("UserCodeForNumber", $"{Lang.GetString("VartotojoKodasPranesimui")}:", 
                    Factory.UserInterface.TextBoxes.UpperCaseTextBox, Factory.UserInterface.TextBoxes.UpperCaseTextBox);
                result.SetBinding(dataSource, nameof(dataSource.UserCodeForNumber));
                // The code is capped at 2 characters, and the 25-wide box is sized to match.
                result.MaxLength = 2;
                result.Width = 25;
                result.IsEditMode = true;
                return result;
            });

            showDocumentInHTMLcheckBox = new Lazy<UiModelControl>(() => { 
                var result = GetControl("showDocumentInHTMLcheckBox", Lang.GetString("ShowDocumentInProgramWindow"), 
                    Factory.UserInterface.CheckBoxes.CheckBox, Factory.UserInterface.CheckBoxes.CheckBox);
                result.HasCaption = true;
                result.SetBinding(dataSource, "ShowDocumentInHTML");
                return result;
            });

            // Plain check box labelled IMDAS and bound by property name to IsEmvIMDASActivated;
            // its editability follows IsActive in UpdateScreenElements.
            this.iMDASActivateCheckBox = new Lazy<IUiControl>(() => 
            {
                var control = Factory.UserInterface.CheckBoxes.CheckBox;
                control.Text = "IMDAS";
                control.SetBinding(dataSource, "IsEmvIMDASActivated");
                return control; 
            });

            this.nTKSActivateCheckBox = new Lazy<IUiControl>(() => 
            {
                var control = Factory.UserInterface.CheckBoxes.CheckBox;
                control.Text = "NTKS";
                control.SetBinding(dataSource, "IsEmvNTKSActivated");
                return control; 
            });

            this.gVSActivateCheckBox = new Lazy<IUiControl>(() => 
            {
                var control = Factory.UserInterface.CheckBoxes.CheckBox;
                control.Text = "GVS";
                control.SetBinding(dataSource, "IsEmvGVSActivated");
                return control; 
            });

            // Applies the initial edit-mode rules from the row's current values. Doing so reads
            // most of the control properties and so runs their lazy factories, including the one
            // that sets certificatePickerControl.
            this.UpdateScreenElements();
        }

        /// <summary>
        /// Handler of the Veiksmai button beside the certificate picker; a fresh menu is built on
        /// every click, so changes made by overrides of InitializeActionsContextMenu take effect on
        /// the next click.
        /// </summary>
        public void ShowActionsContextMenu()
        {
            ContextMenuModel menu = new ContextMenuModel();
            menu.Initialize(Factory);
            InitializeActionsContextMenu(menu);
            menu.MenuControl.ShowInScreen();
        }
	
        /// <summary>
        /// Adds three entries wired to CertificateGenerate, CertificatePreview and
        /// CertificateExport; derived classes can override this to change the list.
        /// </summary>
        protected virtual void InitializeActionsContextMenu(ContextMenuModel menu)
        {
            menu.Items.Add(new MenuItemModel(Lang.GetString("GeneruotiNauja"), null, CertificateGenerate));
            menu.Items.Add(new MenuItemModel(Lang.GetString("Perziureti"), null, CertificatePreview));
            menu.Items.Add(new MenuItemModel(Lang.GetString("Eksportuoti"), null, CertificateExport));
        }

        /// <summary>
        /// In this class, generating only refreshes the certificate picker through UpdateUi.
        /// </summary>
        public virtual void CertificateGenerate()
        {
            UpdateUi();
        }
	
        /// <summary>
        /// Clears the picker's cached certificate list and rebinds it, so certificates added to the
        /// store since the list was filled can appear. It does nothing if the certificate panel has
        /// not been built.
        /// </summary>
        public virtual void UpdateUi()
        {
            if (this.certificatePickerControl != null)
            {
                (this.certificatePickerControl.Model as CertificatesUiModelPicker).ClearCertificatesList();
                this.certificatePickerControl.UpdateBinding();
            }
        }

        public virtual void CheckCertificate()
        {

        }

        /// <summary>
        /// Runs MdasCertificateChecker in FindAll mode inside a task form, then refreshes the
        /// picker so certificates found by the check are listed.
        /// </summary>
        public virtual void CertificateAttach()
        {
            var task = new MdasCertificateChecker();
            task.Mode = MdasCertificateCheckerMode.FindAll;
            task.AttachUiEvents();
            DataTaskEventArgs eventArgs = new DataTaskEventArgs(Lang.GetString("SertifikatoRegistravimas"), task, true);
            UiSystem.RunDataTaskForm(eventArgs, true);
            this.UpdateUi();
        }

        public void CertificatePreview()
        {
            // Does nothing when no thumbprint is stored in SignCert.
            if (String.IsNullOrWhiteSpace(dataSource.SignCert)) return;
            IntPtr windowHandle = IntPtr.Zero;
            // Uses the handle of the form that holds the server-address box as the owner of the
            // certificate window, or IntPtr.Zero when that root container is not an IUiForm.
            var parentForm = this.ServiceAddressTextBox?.Edit?.GetRootContainer() as IUiForm;
            if (parentForm != null) windowHandle = parentForm.Handle;
            MDAS.MDASCertificate cert = new MDAS.MDASCertificate();
            // Loads the certificate from the store by the stored thumbprint before showing it.
            cert.SetThumbPrint(dataSource.SignCert);
            cert.FindCertificateInStore();
            cert.ShowCertificate(windowHandle);
        }

        public void CertificateExport()
        {
            if (String.IsNullOrWhiteSpace(dataSource.SignCert)) return;
            MDAS.MDASCertificate cert = new MDAS.MDASCertificate();
            cert.SetThumbPrint(dataSource.SignCert);
            cert.FindCertificateInStore();
            // Stays empty when the certificate has no private key, so the export is then made
            // without a password.
            string passWord = "";
            // A certificate with a private key is exported only after a password is entered; an
            // empty or cancelled entry shows a warning and stops.
            if (cert.m_certificate.HasPrivateKey)
            {
                passWord = PasswordUiModelForm.ShowInputPasswordForm();
                if (String.IsNullOrEmpty(passWord))
                {
                    UiSystem.ShowWarning(Lang.GetString("CantExportWithoutPassword"), Lang.GetString("Testi"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
                    return;
                }
            }
            // Suggests usercertificate.p12 as the file name and allows .p12 or .pfx; a blank
            // result means the dialog was cancelled.
            string fileName = Factory.UserInterface.FilePickers.SaveFileNameDialog("usercertificate.p12", "*.p12|*.p12|*.pfx|*.pfx");
            if (String.IsNullOrWhiteSpace(fileName)) return;
            // Saves as PFX with the chosen password; on failure the method returns without a
            // message.
            if (!cert.SaveToFile(fileName, passWord, System.Security.Cryptography.X509Certificates.X509ContentType.Pfx)) return;
            // Backslashes in the path are shown as forward slashes, so C:\certs\a.p12 appears as
            // C:/certs/a.p12.
            UiSystem.ShowWarning(Lang.GetString("SertifikatasIssaugotas", fileName.Replace(@"\", @"/")), Lang.GetString("Testi"), 
                Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
        }

        /// <summary>
        /// Opens a list picker for the Tin value and writes the chosen row's imek_kod back into
        /// dataSource.Tin.
        /// </summary>
        void TinKeyUpped(object sender, EventArgs e)
        {
            var e1 = e as KeyPressedEventArgs;
            // Only F3 and F4 reach the branch below, so exactly one of the two blocks assigns
            // eventArgs and modelGetter before they are used.
            if (e1.KeyPressedChar.InList(new string[]{"F3", "F4"}))
            {
                Klevas.Core.Orm.OrmEntityRowCore ormRow = null;
                Func<UiModelForm> modelGetter = null;
                DataSourceEventArgs eventArgs = null;
                if (e1.KeyPressedChar == "F3") {
                    // F3 loads the orgalie row whose imek_kod equals the current Tin as the
                    // picker's starting row, and the form edits it through
                    // OrgalieEditUiModelDescriptor.
                    ormRow = new OrmEntityRow().GetRecord<orgalie>(MuitineApplication.Environment, new Klevas.Core.Orm.Expression().Eq("imek_kod", dataSource.Tin));
                    eventArgs = new DataSourceEventArgs(ormRow);
                    // The same eventArgs object goes to the form and is read again after the
                    // dialog closes; its Cancel flag and DataSource carry the user's choice back.
                    modelGetter = () => { 
                        var form = new OrgaListPickerUiModeForm<orgalie>((args) => new OrgalieEditUiModelDescriptor(args));
                        form.Initialize(UiSystem.Instance.Factory, eventArgs);
                        return form;
                        };
                }
                else if (e1.KeyPressedChar == "F4") 
                {
                    // F4 does the same against orgadek rows, using OrgadekEditUiModelDescriptor.
                    ormRow = new OrmEntityRow().GetRecord<orgadek>(MuitineApplication.Environment, new Klevas.Core.Orm.Expression().Eq("imek_kod", dataSource.Tin));
                    eventArgs = new DataSourceEventArgs(ormRow);
                    modelGetter = () => { 
                        var form = new OrgaListPickerUiModeForm<orgadek>((args) => new OrgadekEditUiModelDescriptor(args));
                        form.Initialize(UiSystem.Instance.Factory, eventArgs);
                        return form;
                        };
                }

                // The form is built inside the lambda, so it is created only when ShowDialog calls
                // for it.
                UiSystem.ShowDialog(() => modelGetter().GetControl() as IUiForm);
                if (!eventArgs.Cancel) 
                {
                    // Keeps the old Tin when the returned row is not a UserDBOrmEntityRow or its
                    // imek_kod is null; otherwise takes the picked code and shows it in the box.
                    dataSource.Tin = (eventArgs.DataSource as UserDBOrmEntityRow)?.imek_kod ?? dataSource.Tin;
                    TinTextBox.UpdateBinding();
                }
            }
        }

        void OnValueChanged(object sender)
        {
            this.UpdateScreenElements();
        }

        /// <summary>
        /// Refreshes bindings for the listed controls, then sets edit mode in two independent
        /// groups: the connection fields follow IsActive, and the proxy fields follow IsProxyUsed
        /// and ProxyWindows.
        /// </summary>
        public override void UpdateScreenElements()
        {
            ServiceAddressTextBox.UpdateBinding();
            UseProxyCheckBox.UpdateBinding();
            ProxyAddressTextBox.UpdateBinding();
            ProxyPasswordTextBox.UpdateBinding();
            UseWindowsProxyCheckBox.UpdateBinding();
            ProxyBypassCheckBox.UpdateBinding();
            TinTextBox.UpdateBinding();
            SslCertTextBox.UpdateBinding();
            // When the row is inactive, the server, Tin, certificate, user, password and the three
            // activation boxes are all locked; when it is active, all of them are editable.
            if (dataSource.IsActive)
            {
                ServiceAddressTextBox.IsEditMode = true;
                TinTextBox.IsEditMode = true;
                SslCertTextBox.IsEditMode = true;
                UserTextBox.IsEditMode = true;
                PasswordTextBox.IsEditMode = true;
                IMDASActivateCheckBox.IsEditMode = true;
	            NTKSActivateCheckBox.IsEditMode = true;
                GVSActivateCheckBox.IsEditMode = true;
            }
            else
            {
                ServiceAddressTextBox.IsEditMode = false;
                TinTextBox.IsEditMode = false;
                SslCertTextBox.IsEditMode = false;
                UserTextBox.IsEditMode = false;
                PasswordTextBox.IsEditMode = false;
                IMDASActivateCheckBox.IsEditMode = false;
                NTKSActivateCheckBox.IsEditMode = false;
                GVSActivateCheckBox.IsEditMode = false;
            }
            // With no proxy, all five proxy controls are locked, including the Windows-proxy box,
            // so that choice cannot be changed until proxy use is turned on.
            if (!dataSource.IsProxyUsed)
            {
                ProxyAddressTextBox.IsEditMode = false;
                ProxyUserTextBox.IsEditMode = false;
                ProxyPasswordTextBox.IsEditMode = false;
                UseWindowsProxyCheckBox.IsEditMode = false;
                ProxyBypassCheckBox.IsEditMode = false;
            }
            else
            {
                // With the Windows proxy, only its own check box stays editable, so it can be
                // cleared; the manual address, user, password and bypass option are locked.
                if (dataSource.ProxyWindows)
                {
                    ProxyAddressTextBox.IsEditMode = false;
                    ProxyUserTextBox.IsEditMode = false;
                    ProxyPasswordTextBox.IsEditMode = false;
                    UseWindowsProxyCheckBox.IsEditMode = true;
                    ProxyBypassCheckBox.IsEditMode = false;
                }
                else
                {
                    // With a manual proxy, all five proxy controls are editable.
                    ProxyAddressTextBox.IsEditMode = true;
                    ProxyUserTextBox.IsEditMode = true;
                    ProxyPasswordTextBox.IsEditMode = true;
                    UseWindowsProxyCheckBox.IsEditMode = true;
                    ProxyBypassCheckBox.IsEditMode = true;
                }
            }
        }
    }
}
