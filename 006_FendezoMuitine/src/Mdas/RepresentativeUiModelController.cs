/*
 * Builds the edit controls for a representative record, saves the record, and runs the certificate
 * actions behind one button. InitializeControls fills every control field with a Lazy, so each
 * control is created the first time its property is read. The address controls are taken from
 * companyControls, so that object must exist before those properties are read. Save takes one of
 * two paths depending on DataKind. For a generated certificate it runs the generator and assigns
 * the resulting .p12 file. Otherwise it saves the bindable component and raises the save
 * notifications.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.MDAS;
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Core.Application;
using PasswordUiModelForm = Fendezo.Muitine.Core.Controls.PasswordUiModelForm;

namespace Fendezo.Muitine.Mdas
{
    public class RepresentativeUiModelController : MuitineUiModelController<MdasRepresentativeData>
    {
        /// <summary>
        /// Null until InitializeControls runs. The street, city, zip and country lazies read their
        /// inner controls from this object, so it has to be assigned before any of those properties
        /// is read.
        /// </summary>
        CompanyInputControls<MdasRepresentativeData> companyControls = null;
        /// <summary>
        /// Every Lazy field is assigned only in InitializeControls. If a property below is read
        /// before that, the getter dereferences a null field and throws NullReferenceException.
        /// </summary>
        Lazy<UiModelControl> brokerCheckBox;
        Lazy<UiModelControl> rinTextBox;
        Lazy<UiModelControl> activeCheckBox;
        Lazy<UiModelControl> administratorCheckBox;
        Lazy<UiModelControl> nameTextBox;
        Lazy<UiModelControl> lastNameTextBox;
        Lazy<UiModelControl> companyNameTextBox;
        Lazy<UiModelControl> emailTextBox;
        Lazy<UiModelControl> passwordTextBox;
        Lazy<UiModelControl> confirmPasswordTextBox;
        Lazy<UiModelControl> streetTextBox;
        Lazy<UiModelControl> cityTextBox;
        Lazy<UiModelControl> countryPicker;
        Lazy<UiModelControl> zipTextBox;
        Lazy<IUiControl> certificateButtonsContainer;
        Lazy<UiModelControl> certTextBox;
        Lazy<IUiBindableControl> userPicker;
        Lazy<UiModelControl> hasMuitineUserCheckBox;

        public RepresentativeUiModelController()
        { }

        public RepresentativeUiModelController(Factory factory, IOrmDataRow dataEngine)
            : base(factory, dataEngine)
        { }

        /// <summary>
        /// Returns null until InitializeControls has run.
        /// </summary>
        public CompanyInputControls<MdasRepresentativeData> CompanyControls
        {
            get
            {
                return companyControls;
            }
        }

        /// <summary>
        /// Each control getter below reads Lazy.Value. The first read runs the factory set up in
        /// InitializeControls, and later reads return that same instance.
        /// </summary>
        public UiModelControl BrokerCheckBox
        {
            get
            {
                return brokerCheckBox.Value;
            }
        }

        public UiModelControl RinTextBox
        {
            get
            {
                return rinTextBox.Value;
            }
        }

        public UiModelControl ActiveCheckBox
        {
            get
            {
                return activeCheckBox.Value;
            }
        }

        public UiModelControl AdministratorCheckBox
        {
            get
            {
                return administratorCheckBox.Value;
            }
        }

        public UiModelControl NameTextBox
        {
            get
            {
                return nameTextBox.Value;
            }
        }

        public UiModelControl EmailTextBox
        {
            get
            {
                return emailTextBox.Value;
            }
        }

        public UiModelControl CompanyNameTextBox
        {
            get
            {
                return companyNameTextBox.Value;
            }
        }

        public UiModelControl PasswordTextBox
        {
            get
            {
                return passwordTextBox.Value;
            }
        }

        public UiModelControl ConfirmPasswordTextBox
        {
            get
            {
                return confirmPasswordTextBox.Value;
            }
        }

        public UiModelControl LastNameTextBox
        {
            get
            {
                return lastNameTextBox.Value;
            }
        }

        public UiModelControl StreetTextBox
        {
            get
            {
                return streetTextBox.Value;
            }
        }

        public UiModelControl CityTextBox
        {
            get
            {
                return cityTextBox.Value;
            }
        }

        public UiModelControl CountryPicker
        {
            get
            {
                return countryPicker.Value;
            }
        }

        public UiModelControl ZipTextBox
        {
            get
            {
                return zipTextBox.Value;
            }
        }

        public IUiControl CertificateButtonsContainer
        {
            get
            {
                return certificateButtonsContainer.Value;
            }
        }

        public UiModelControl CertTextBox
        {
            get
            {
                return certTextBox.Value;
            }
        }

        public UiModelControl HasMuitineUserCheckBox
        {
            get
            {
                return hasMuitineUserCheckBox.Value;
            }
        }

        public IUiBindableControl UserPicker
        {
            get
            {
                return userPicker.Value;
            }
        }

        /// <summary>
        /// Save has two outcomes. The generated-certificate path only assigns a certificate to
        /// DataSource. The normal path persists the record and raises the after-save notifications.
        /// Failures are reported through IsSaveActionSuccess and message boxes, except
        /// OrmErrorHandlerException, which propagates to the caller.
        /// </summary>
        public override async Task Save()
        {
            try
            {
                // The flag starts as true, and every catch block resets it to false. It therefore
                // stays true only when no exception reached the outer try.
                IsSaveActionSuccess = true;
                // Clears collected exceptions so the ShowExceptions call in finally reports only
                // what this save produced.
                ClearExceptions();
                // This branch never calls BindableComponent.Save, RegisterDataChange, AfterSave or
                // PerformSaveEvent.
                if (dataSource.DataKind == RepresentativeDataKind.GeneratedX509Certificate)
                {
                    // targetName has no extension. The .p12 and .cer names are both derived with
                    // Path.ChangeExtension. For example, "generated" in the work directory becomes
                    // "generated.p12" and "generated.cer".
                    string targetName = Path.Combine(MuitineApplication.Environment.WorkDirectory, "generated");
                    try
                    {
                        // Validate runs before the generator is created, so a validation exception
                        // skips generation entirely. It is still caught by the outer catch blocks,
                        // and the finally block below still deletes both files.
                        DataSource.Validate();
                        var generator = new X509CertificateGenerator();
                        generator.Source = dataSource;
                        generator.TargetFileName = targetName;
                        DataTaskEventArgs args = new DataTaskEventArgs("SertifikatoGeneravimas", generator, true);
                        UiSystem.RunDataTaskForm(args, true);
                        // The generator reports failure through IsError and Exception rather than
                        // by throwing. Rethrowing here sends that failure into the outer catch
                        // blocks, and the assignment below is skipped.
                        if (generator.IsError)
                            throw generator.Exception;
                        // Reads the .p12 path from generator.TargetFileName after the run and
                        // pairs it with DataSource.Password. The assignment must finish reading
                        // the file here, because the finally block deletes it next.
                        DataSource.AssignCertificate(Path.ChangeExtension(generator.TargetFileName, "p12"), DataSource.Password);
                    }
                    finally
                    {
                        // Runs after both success and failure, so neither the .p12 nor the .cer
                        // output is left in the work directory.
                        Path.ChangeExtension(targetName, "p12").DeleteFile();
                        Path.ChangeExtension(targetName, "cer").DeleteFile();
                    }
                }
                else
                {
                    // The ORM save runs on a thread-pool task, which keeps the UI thread free.
                    // Awaiting it brings any exception back into this try block.
                    await Task.Run(() => DataSource.BindableComponent.Save());
                    // Data changes are registered only when the environment reports a connection.
                    // AfterSave and PerformSaveEvent run in either case.
                    if (dataSource.EnvironmentCore.IsConnected)
                        RegisterDataChange();
                    AfterSave();
                    PerformSaveEvent();
                }
            }
            catch (EmvSystemException evmEx)
            {
                // The EmvSystemException is converted to HTML and shown together with the
                // exception itself.
                IsSaveActionSuccess = false;
                string xmlException = EmvSystemExceptionXml.FromEmvSystemException(evmEx).ToHtml();
                UiSystem.ShowException(evmEx, xmlException);
            }
            catch (OrmIntegrityException integrityException)
            {
                // After the message, this locates the control bound to the failing Sender and
                // Member. If a control is found, it is focused through UiSystem.StartNew; if none
                // is found, only the message is shown.
                UiExceptionBox.Show(integrityException);
                IsSaveActionSuccess = false;
                IUiControl control = GetControlByBinding(integrityException.Sender, integrityException.Member);
                if (control != null)
                    await UiSystem.StartNew(() => control.Focus());
            }
            catch (OrmErrorHandlerException ex)
            {
                // This is the only exception type rethrown. The finally block still calls
                // ShowExceptions before it reaches the caller.
                IsSaveActionSuccess = false;
                throw ex;
            }
            catch (Exception ex)
            {
                // Every other exception is shown in a message box and stops there; the caller sees
                // only IsSaveActionSuccess being false.
                UiExceptionBox.Show(ex);
                IsSaveActionSuccess = false;
            }
            finally
            {
                // Runs on success, on every handled failure and before the rethrow, so collected
                // exceptions are always shown once per Save.
                ShowExceptions();
            }
        }

        /// <summary>
        /// Calls the base initialization first, then creates companyControls from
        /// dataSource.Address, then sets up the lazies. Nothing inside the lazy factories runs
        /// until a property is read.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            companyControls = new CompanyInputControls<MdasRepresentativeData>(dataSource.Address, this);
            // Each lazy passes GetModelControlEx a key and a delegate that builds the inner
            // control bound to one dataSource member.
            brokerCheckBox = new Lazy<UiModelControl>(() =>
            {
                return GetModelControlEx("NaudotojasRegistruotasAtstovas", () => GetDocumentCheckBox(dataSource.IsBroker));
            });
            rinTextBox = new Lazy<UiModelControl>(() =>
            {
                return GetModelControlEx("Kodas", () => GetDocumentUpperCaseTextBox(dataSource.Rin), true);
            });
            activeCheckBox = new Lazy<UiModelControl>(() =>
            {
                return GetModelControlEx("Aktyvus", () => GetDocumentCheckBox(dataSource.IsActive));
            });
            administratorCheckBox = new Lazy<UiModelControl>(() =>
            {
                return GetModelControlEx("Administratorius", () => GetDocumentCheckBox(dataSource.IsAdministrator));
            });
            hasMuitineUserCheckBox = new Lazy<UiModelControl>(() =>
            {
                return GetModelControlEx("NurodytiProgramosVartotoja", () => GetDocumentCheckBox(dataSource.HasMuitineUser));
            });
            // Unlike the others, the user picker is not wrapped by GetModelControlEx. That is why
            // this field is a Lazy of IUiBindableControl rather than of UiModelControl.
            userPicker = new Lazy<IUiBindableControl>(() =>
            {
                return GetDocumentPicker(dataSource.MuitineUser);
            });
            nameTextBox = new Lazy<UiModelControl>(() =>
            {
                var retVal = GetModelControlEx("Vardas", () => GetDocumentTextBox(dataSource.Name), true);
                retVal.Resizable = true;
                return retVal;
            });
            lastNameTextBox = new Lazy<UiModelControl>(() =>
            {
                var retVal = GetModelControlEx("Pavarde", () => GetDocumentTextBox(dataSource.LastName), true);
                retVal.Resizable = true;
                return retVal;
            });
            companyNameTextBox = new Lazy<UiModelControl>(() =>
            {
                var retVal = GetModelControlEx("Imone", () => GetDocumentTextBox(dataSource.CompanyName), true);
                retVal.Resizable = true;
                return retVal;
            });
            emailTextBox = new Lazy<UiModelControl>(() =>
            {
                var retVal = GetModelControlEx("ContactEmail", () => GetDocumentTextBox(dataSource.Email), true);
                retVal.Resizable = true;
                return retVal;
            });
            passwordTextBox = new Lazy<UiModelControl>(() =>
            {
                var retVal = GetModelControlEx("Slaptazodis", () => GetDocumentTextBox(dataSource.Password), true);
                retVal.Resizable = true;
                return retVal;
            });
            confirmPasswordTextBox = new Lazy<UiModelControl>(() =>
            {
                var retVal = GetModelControlEx("Pakartoti", () => GetDocumentTextBox(dataSource.ConfirmPassword), true);
                retVal.Resizable = true;
                return retVal;
            });
            streetTextBox = new Lazy<UiModelControl>(() =>
            {
                // Street and city reuse the text boxes owned by companyControls instead of binding
                // new ones, and pass widths of 460 and 288. Zip and country below reuse their
                // controls without a width.
                var retVal = GetModelControlEx("GatveNr", () => companyControls.StreetTextBox, true, false, 460);
                retVal.Resizable = true;
                return retVal;
            });
            cityTextBox = new Lazy<UiModelControl>(() =>
            {
                var retVal = GetModelControlEx("Miestas", () => companyControls.CityTextBox, true, false, 288);
                retVal.Resizable = true;
                return retVal;
            });
            zipTextBox = new Lazy<UiModelControl>(() =>
            {
                return GetModelControlEx("Indeksas", () => companyControls.ZipTextBox, true);
            });
            countryPicker = new Lazy<UiModelControl>(() =>
            {
                return GetModelControlEx("Salis", () => companyControls.CountryPicker, true);
            });
            certTextBox = new Lazy<UiModelControl>(() =>
            {
                var retVal = GetModelControlEx("Sertifikatas", () =>
                {
                    // The certificate text is made read-only, so it changes only through the
                    // actions behind CertificateButtonsContainer.
                    var certView = GetDocumentTextBox(dataSource.CertificateText, 0, 300);
                    certView.ReadOnly = true;
                    return certView;
                }, true);
                return retVal;
            });
            certificateButtonsContainer = new Lazy<IUiControl>(() =>
            {
                // The container is a single 50×21 button whose click opens the menu built by
                // CertificateAssign.
                IUiControl btn = GetButton(Lang.GetString("Veiksmai"), CertificateAssign, new Size(50, 21));
                return btn;
            });
        }


        /// <summary>
        /// Exports the current certificate to a file the user chooses. The public certificate is
        /// saved as .cer; a .p12 file is written from the stored base64 private data.
        /// </summary>
        void CertificateExport()
        {
            // A password is requested only when the public certificate has a private key. In that
            // case an empty answer shows a warning and nothing is exported.
            string password = "";
            if (DataSource.PublicCertificate.m_certificate.HasPrivateKey)
            {
                password = PasswordUiModelForm.PasswordUiModelForm.ShowInputPasswordForm();
                if (string.IsNullOrEmpty(password))
                {
                    UiSystem.ShowWarning(Lang.GetString("CantExportWithoutPassword"), Lang.GetString("Testi"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning);
                    return;
                }
            }
            string filter = "*.cer|*.cer";
            // The .p12 option is offered only when PrivateCertificateData is set.
            if (DataSource.PrivateCertificateData != null)
            {
                filter = "*.cer|*.cer|*.p12|*.p12";
            }
            string filename = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFileNameDialog(null, filter);
            if (string.IsNullOrWhiteSpace(filename)) return;
            // ToUpper makes the check case-insensitive, so "a.p12" and "a.P12" both write the
            // decoded private data as raw bytes. Any other extension saves the public certificate
            // in Cert format.
            if (Path.GetExtension(filename).ToUpper() == ".P12")
                File.WriteAllBytes(filename, Convert.FromBase64String(DataSource.PrivateCertificateData));
            else
                DataSource.PublicCertificate.SaveToFile(filename, password, System.Security.Cryptography.X509Certificates.X509ContentType.Cert);
            // The confirmation message includes the full path that was written.
            UiWarnBox.Show($"{Lang.GetString("SertifikatoFailasIssaugotas")}\n{filename}", "\\?\\!&Ok", "", UiMessageBoxIcon.Information);
        }

        /// <summary>
        /// Opens the certificate viewer with an owner window. The handle is found by walking from
        /// the city text box up to its root container. If any step is null or the root is not an
        /// IUiForm, IntPtr.Zero is passed instead.
        /// </summary>
        void CertificatePreview()
        {
            var wHandle = IntPtr.Zero;
            if (CityTextBox?.Edit?.GetRootContainer() is IUiForm controlForm)
                wHandle = controlForm.Handle;
            DataSource.PublicCertificate.ShowCertificate(wHandle);
        }

        /// <summary>
        /// Builds a fresh context menu on every click. It has two load actions (file and
        /// certificate store), a separator, then preview and export, and is shown at screen level.
        /// </summary>
        void CertificateAssign()
        {
            var contextM = new ContextMenuModel();
            contextM.Initialize(Factory);
            var menuItem = new MenuItemModel(Lang.GetString("IkeltiIsSertifikatoFailo"), null, null);
            menuItem.Action = () => CertificateAssignFromFile(this);
            contextM.Items.Add(menuItem);
            menuItem = new MenuItemModel(Lang.GetString("PasirinktiIsSertifikatuSaugyklos"), null, null);
            menuItem.Action = () => CertificateAssignFromStorage(this);
            contextM.Items.Add(menuItem);
            contextM.Items.Add(new MenuSeparatorModel());
            menuItem = new MenuItemModel(Lang.GetString("Perziureti"), null, null);
            menuItem.Action = () => CertificatePreview();
            contextM.Items.Add(menuItem);
            menuItem = new MenuItemModel(Lang.GetString("Eksportuoti"), null, null);
            menuItem.Action = () => CertificateExport();
            contextM.Items.Add(menuItem);
            ((IUiContextMenu)contextM.MenuControl).ShowInScreen();
        }

        private void CertificateGenerate()
        {
            var certificateData = new MdasRepresentativeData();
            certificateData.DataKind = RepresentativeDataKind.GeneratedX509Certificate;
            certificateData.FillFrom(dataSource);
            int result = UiSystem.ShowDialog(() =>
            {
                var form = RepresentativeUiModelForm.GetX509CertificateForm(null);
                form.Initialize(Factory, certificateData);
                return form.GetControl() as IUiForm;
            });
            if (result != 1)
                return;
            DataSource.AssignCertificateFromBase64String(certificateData.PrivateCertificateData, certificateData.Password);
            OnDocumentStateChanged(this);
        }

        /// <summary>
        /// Lets the user pick a certificate from the store without requiring a private key. When
        /// SetCertificate returns false, nothing is assigned and no state-change notification is
        /// raised.
        /// </summary>
        private void CertificateAssignFromStorage(RepresentativeUiModelController representativeUiModelController)
        {
            var sertificateShop = new Fendezo.MDAS.MDASCertificate();
            sertificateShop.m_lPrivateKeyRequired = false;
            if (!sertificateShop.SetCertificate(null))
                return;
            dataSource.AssignCertificate(sertificateShop);
            OnDocumentStateChanged(this);
        }

        /// <summary>
        /// Only .cer and .crt files are offered. A blank or cancelled choice returns before
        /// anything changes. A successful assignment notifies listeners through
        /// OnDocumentStateChanged.
        /// </summary>
        private void CertificateAssignFromFile(RepresentativeUiModelController controller)
        {
            string filename = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFileNameDialog(null, "*.cer;*.crt|*.cer;*.crt");
            if (string.IsNullOrWhiteSpace(filename))
                return;
            dataSource.AssignCertificate(filename);
            OnDocumentStateChanged(this);
        }
    }
}
