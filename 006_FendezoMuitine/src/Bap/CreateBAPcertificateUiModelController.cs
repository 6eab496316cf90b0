/*
 * Walks a user through getting a signing certificate and registering it. Controls are built
 * lazily, after InitializeControls has set the working paths in a CERT folder under the config
 * directory. CreateCsrFile downloads a request.inf template from the configured base address,
 * writes the entered name, surname and email into it, and runs certreq through cmd to produce
 * request.csr. The path of that file is then offered by drag, by copy to the clipboard and in a
 * read-only text box. RegisterAndAttachCertificate loads the picked .crt/.cer file, adds it to the
 * store and saves its thumbprint into EMV parameters, and also into MDAS parameters when the MDAS
 * module is active and the system is not EMV.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Controls;
using Fendezo.Framework.Core.Utilities;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Mdas;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.MDAS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Resources;
using Image = System.Drawing.Image;

namespace Fendezo.Muitine.Bap
{
    /// <summary>
    /// The data source is an MdasRepresentativeData; the certificate picker binds to its CrtFile
    /// property.
    /// </summary>
    public class CreateBAPcertificateUiModelController : UiModelController<MdasRepresentativeData>
    {
        /// <summary>
        /// Each control is a Lazy that is built on the first read of its matching property. These
        /// fields stay null until InitializeControls assigns them, so reading a control property
        /// before then throws NullReferenceException.
        /// </summary>
        private Lazy<IUiControl> bapLinkBox;        
        private Lazy<IUiModelControl> nameTextBox;
        private Lazy<IUiModelControl> surnameTextBox;
        private Lazy<IUiModelControl> emailTextBox;
        private Lazy<IUiControl> createCsrFileButton;
        private Lazy<IUiControl> iconDragBox;       
        private Lazy<IUiControl> bAPPortalInputPicture;
        private Lazy<IUiControl> copyToClipboardLink;
        private Lazy<IUiControl> linkTextBox;
        /// <summary>
        /// Set once in the constructor. RegisterAndAttachCertificate uses it to choose between the
        /// EMV-only branch and the branch that can also update MDAS.
        /// </summary>
        private CustomsSystemName system;
        private Lazy<IUiControl> certificatePicker;
        private Lazy<IUiControl> registerAndAttachCertificateButton;
        private Lazy<IUiControl> exportCertificateButton;

        /// <summary>
        /// Passes a null factory and a null data source, and keeps the default system, MDAS.
        /// </summary>
        public CreateBAPcertificateUiModelController() : this(null, null)
        {
        }


        /// <summary>
        /// Both paths start empty and are set in InitializeControls. The path text box and the
        /// clipboard copy only get the real path because their lazy values are created after that
        /// assignment.
        /// </summary>
        private string reqInfPath = "";
        private string reqCsrPath = "";
        /// <summary>
        /// Holds the drag icon's background colour from the moment the icon is first built.
        /// CreateCsrFile sets it back on the icon before and after its work.
        /// </summary>
        private System.Drawing.Color defaultPicColor;

        /// <summary>
        /// When no system is given, the default is MDAS.
        /// </summary>
        public CreateBAPcertificateUiModelController(Factory factory, MdasRepresentativeData dataSource, CustomsSystemName system = CustomsSystemName.MDAS) : base(factory, dataSource)
        {
            this.system = system;
        }

        #region controls
        public IUiControl BAPlinkBox => bapLinkBox.Value;

        public IUiModelControl NameTextBox => nameTextBox.Value;

        public IUiModelControl SurnameTextBox => surnameTextBox.Value;

        public IUiModelControl EmailTextBox => emailTextBox.Value;

        public IUiControl CreateCsrFileButton => createCsrFileButton.Value;

        public IUiControl IconDragBox => iconDragBox.Value;

        public IUiControl BAPPortalInputPicture => bAPPortalInputPicture.Value;

        public IUiControl CopyToClipboardLink => copyToClipboardLink.Value;

        public IUiControl LinkTextBox => linkTextBox.Value;

        public IUiControl CertificatePicker => certificatePicker.Value;

        public IUiControl RegisterAndAttachCertificateButton => registerAndAttachCertificateButton.Value;

        public IUiControl ExportCertificateButton => exportCertificateButton.Value;
        #endregion

        protected override void InitializeControls()
        {
            base.InitializeControls();
            this.IsEditMode = true;

            // For example, a config directory of C:\Cfg gives C:\Cfg\CERT\request.inf and
            // C:\Cfg\CERT\request.csr. The folder is created first so the download and certreq
            // have a place to write.
            var dir = Path.Combine(((ApplicationEnvironmentCore)MuitineApplication.Environment).ConfigDirectory, "CERT");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            reqInfPath = Path.Combine(dir, "request.inf");
            reqCsrPath = Path.Combine(dir, "request.csr");
            bapLinkBox = new Lazy<IUiControl>(() =>
            {
                var linkBox = Factory.UserInterface.Buttons.Link;
                // If AppSettings is null, the ?. gives null and the concatenation yields just "/".
                // A base address B gives "B/".
                string bapLink = MuitineApplication.Environment.AppSettings?.BapAddress + "/";
                linkBox.Text = bapLink;
                // The handler captures the link string as it was when the control was built, so
                // later changes to the settings are not seen.
                linkBox.Click += (sender, e) => UiSystem.OpenAddress(bapLink);
                linkBox.UiPadding = new UiPadding(left: 0, top: 9, right: 0, bottom: 0);

                return linkBox;
            });

            nameTextBox = new Lazy<IUiModelControl>(() =>
            {
                var innerNameTextBox = GetControl(nameof(NameTextBox), Lang.GetString("Vardas"), 
                Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                              
                return innerNameTextBox;
            });

            surnameTextBox = new Lazy<IUiModelControl>(() =>
            {
                var innerSurnameTextBox = GetControl(nameof(SurnameTextBox), Lang.GetString("Pavarde"), 
                Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                return innerSurnameTextBox;
            });
                        
            emailTextBox = new Lazy<IUiModelControl>(() => (GetControl(nameof(EmailTextBox), Lang.GetString("EmailAddress"), Factory.UserInterface.TextBoxes.TextBox,
                        Factory.UserInterface.TextBoxes.TextBox)));
                       

            createCsrFileButton = new Lazy<IUiControl>(() =>
            {
                var innerCreateCrsFileButton = Factory.UserInterface.Buttons.Button;
                innerCreateCrsFileButton.Click += (sender, e) => CreateCsrFile();
                // The resource text is formatted with the file name as its argument.
                innerCreateCrsFileButton.Text = Lang.GetString("GenerateSpecificFile", "request.csr");
                innerCreateCrsFileButton.Width = 200;
                return innerCreateCrsFileButton;
            });

            iconDragBox = new Lazy<IUiControl>(() =>
            {
                var innerIconDragBox = Factory.UserInterface.Pictures.PictureBox;
                innerIconDragBox.AllowDragDropItems = true;
                innerIconDragBox.AllowDrop = true;
                // The colour is captured here, when the icon is first built. The descriptor adds
                // this icon to the layout before the generate button can be clicked.
                defaultPicColor = innerIconDragBox.BackColor;
                // Dragging starts in OnDragBeginned, which supplies the request.csr path as the
                // dragged file.
                innerIconDragBox.UiDragBeginned += OnDragBeginned;
                innerIconDragBox.Width = 35;
                innerIconDragBox.Height = 35;
                return innerIconDragBox;
            });
            
            bAPPortalInputPicture = new Lazy<IUiControl>(() =>
            {
                var innerBAPPortalInputPicture = Factory.UserInterface.Pictures.PictureBox;
                innerBAPPortalInputPicture.AllowDragDropItems = false;
                innerBAPPortalInputPicture.AllowDrop = false;
                innerBAPPortalInputPicture.Image = BitmapResources.BAPuploadIcon;
                innerBAPPortalInputPicture.Width = 38; 
                innerBAPPortalInputPicture.Height = 32;
                return innerBAPPortalInputPicture;
            });
            
            copyToClipboardLink = new Lazy<IUiControl>(() =>
            {
                var innerCopyToClipboardLink = Factory.UserInterface.Pictures.PictureBox;
                innerCopyToClipboardLink.Image = BitmapResources.copy16;
                innerCopyToClipboardLink.Width = 16;
                innerCopyToClipboardLink.Height = 16;
                // Copies the path text to the clipboard, not the contents of the file.
                innerCopyToClipboardLink.Click += (sender, e) => Factory.Functions.SetClipboardText(reqCsrPath);
                innerCopyToClipboardLink.UiPadding = new UiPadding(left: 0, top: 1, right: 0, bottom: 0);
                // Stays hidden until CreateCsrFile has produced a CSR.
                innerCopyToClipboardLink.Visible = false;
                return innerCopyToClipboardLink;
            });

            linkTextBox = new Lazy<IUiControl>(() =>
            {
                var innerLinkTextBox = Factory.UserInterface.TextBoxes.TextBox;
                // The text is set once, when the control is built, to the fixed CSR path.
                innerLinkTextBox.Text = reqCsrPath;
                innerLinkTextBox.Width = 300;
                innerLinkTextBox.ReadOnly = true;
                return innerLinkTextBox;
            });

            certificatePicker = new Lazy<IUiControl>(() =>
            {
                var innerPickControl = Factory.UserInterface.FilePickers.FileNameTextBox;
                // When the picker is first built, the bound value is reset to the Documents
                // folder. This overwrites any CrtFile value already held by the data source.
                dataSource.CrtFile = KnownFolders.GetPath(KnownFolder.Documents);
                innerPickControl.SetBinding(dataSource, nameof(dataSource.CrtFile));
                // The filter accepts both the .crt and the .cer extensions.
                innerPickControl.SetMask("Sertifikatas|*.crt;*.cer");
                return innerPickControl;
            });

            registerAndAttachCertificateButton = new Lazy<IUiControl>(() =>
            {
                var innerRegisterAndAttachCertificateButton = Factory.UserInterface.Buttons.Button;
                // Passes in the system chosen at construction.
                innerRegisterAndAttachCertificateButton.Click += (sender, e) => RegisterAndAttachCertificate(system);
                innerRegisterAndAttachCertificateButton.Text = Lang.GetString("Register");
                innerRegisterAndAttachCertificateButton.Width = 200;
                return innerRegisterAndAttachCertificateButton;
            });

            exportCertificateButton = new Lazy<IUiControl>(() =>
            {
                var innerExportCertificateButton = Factory.UserInterface.Buttons.Button;
                innerExportCertificateButton.Click += (sender, e) => ExportCertificate();
                innerExportCertificateButton.Text = Lang.GetString("Eksportuoti");
                innerExportCertificateButton.Width = 100;
                return innerExportCertificateButton;
            });


        }

        /// <summary>
        /// The steps run one after another in this click handler: check the input, fetch and fill
        /// the template, run certreq, then show the result. Each failure stops the work with a
        /// warning or an exception before the success icon is shown.
        /// </summary>
        private void CreateCsrFile()
        {
            // An empty name or surname stops here with a warning, before any file is deleted or
            // downloaded.
            if (string.IsNullOrEmpty(NameTextBox.Value.ToString()) || string.IsNullOrEmpty(SurnameTextBox.Value.ToString()))
            {
                UiWarnBox.Show(Lang.GetString("EnterNameAndSurname"), Lang.GetString("DDS_CMD_OK"),
                    Lang.GetString("Ispejimas"), UiMessageBoxIcon.Hand);
                return;
            }

            if (string.IsNullOrEmpty(EmailTextBox.Value.ToString()))
            {
                UiWarnBox.Show(Lang.GetString("ButinaIvestiEmail"), Lang.GetString("DDS_CMD_OK"),
                                Lang.GetString("Ispejimas"), UiMessageBoxIcon.Hand);
                return;
            }

           
            // Hides the result controls and shows a loading image. Refresh repaints at once,
            // because the download and certreq run synchronously in this handler and would
            // otherwise hold off painting until they finish.
            CopyToClipboardLink.Visible = false;
            LinkTextBox.Visible = false;

            IconDragBox.BackColor = defaultPicColor;
            IconDragBox.Image = BitmapResources.LoadingCircle;
            IconDragBox.Refresh();

            // Removes the previous CSR so the File.Exists check after certreq reflects this run
            // only. File.Delete does not throw when the file is missing, and the folder was
            // created earlier.
            File.Delete(reqCsrPath);

            // The template is downloaded again on every click and overwrites request.inf.
            var requestInfLink = MuitineApplication.Environment.AppSettings?.BapAddress + "/bap-cas-app/request.inf";
            using (var client = new ProxyWebClient())
            {
                client.DownloadFile(requestInfLink, reqInfPath);
            }
            if (!File.Exists(reqInfPath))
                throw new Exception(Lang.GetString("UnableToReachFile", "request.inf"));


            var data = File.ReadAllText(reqInfPath);
            // Replaces the placeholder tokens in the template with the entered values and rewrites
            // the file as UTF-16 (Encoding.Unicode).
            File.WriteAllText(reqInfPath, data.Replace("Vardenis", NameTextBox.Value.ToString()).Replace("Pavardenis", SurnameTextBox.Value.ToString()).Replace("el.pastas@pastas.lt", EmailTextBox.Value.ToString()), Encoding.Unicode);


            // certreq -new reads the .inf file and writes the CSR. The captured console text is
            // kept so it can go into the error message below.
            var output = ExecuteExe($"/c certreq -new \"{this.reqInfPath}\" \"{this.reqCsrPath}\"");

            if (!File.Exists(reqCsrPath))
                throw new Exception(Lang.GetString("UnableToGenerateFile", "request.csr") + "\n\n" + output);

            // Success: shows the file icon and reveals the path box and the copy icon.
            IconDragBox.BackColor = defaultPicColor;
            IconDragBox.Image = BitmapResources.invoice;
            CopyToClipboardLink.Visible = true;
            LinkTextBox.Visible = true;
        }

        private void RegisterAndAttachCertificate(CustomsSystemName system)
        {

            // A null picker text makes File.Exists return false. This check sits outside the try,
            // so its exception is not shown through UiExceptionBox here and the finally block does
            // not run.
            if (!File.Exists(CertificatePicker?.Text))
                throw new Exception(Lang.GetString("FileDoesNotExists"));

            
            // Created before the try so the finally block can always call cleanup on it.
            var cert = new MDASCertificate();

            try
            {

                // In EMV mode the picked file is loaded and installed, and only the EMV settings
                // are updated with its thumbprint.
                if (system == CustomsSystemName.EMV)
                {
                    cert.SetCertificateFromCrtFile(CertificatePicker.Text, "");
                    cert.AddCertificateToStore();
                    SaveCertificateToEMVparameters(cert.GetThumbPrint());
                    UiWarnBox.Show(Lang.GetString("CertificateWasRegisteredSuccessfully"), Lang.GetString("DDS_CMD_OK"),
                    Lang.GetString("Pranesimas"), UiMessageBoxIcon.None);
                }
                else
                {
                    cert.SetCertificateFromCrtFile(CertificatePicker.Text, "");
                    cert.AddCertificateToStore();

                    // MDAS attachment and MDAS parameters are updated only when the module is
                    // active. The EMV parameters are updated in both branches.
                    if (MuitineApplication.Environment.MdasModule.IsActive)
                    {
                        AttachCertificate(cert.GetThumbPrint());
                        SaveCertificateToMDASparameters(cert.GetThumbPrint());
                    }

                    SaveCertificateToEMVparameters(cert.GetThumbPrint());

                    UiWarnBox.Show(Lang.GetString("CertificateWasRegisteredSuccessfully"), Lang.GetString("DDS_CMD_OK"),
                    Lang.GetString("Pranesimas"), UiMessageBoxIcon.None);
                }

            }
            catch(Exception e)
            {
                // Any failure in loading, storing, attaching or saving is shown here, and the
                // later steps are skipped. For example, if adding to the store throws, no
                // parameters are saved.
                UiExceptionBox.Show(e);
                
            }
            finally
            {
                // Runs on both success and failure, once the file check has passed.
                cert.TryRemoveRequestCertificate();
            }

        }
        /// <summary>
        /// Only SignCert is changed: Initialize is called on a new parameters object, the
        /// thumbprint is set, and the object is saved.
        /// </summary>
        private void SaveCertificateToEMVparameters(string thumbprint)
        {
            var emvParameters = new EmvParameters();
            emvParameters.Initialize();
            emvParameters.SignCert = thumbprint;
            emvParameters.SaveParameters();
        }

        /// <summary>
        /// Same sequence as the EMV version, but applied to the MDAS parameters.
        /// </summary>
        private void SaveCertificateToMDASparameters(string thumbprint)
        {
            var mdasParameters = new MdasParameters();
            mdasParameters.Initialize();
            mdasParameters.SignCert = thumbprint;
            mdasParameters.SaveParameters();
        }

        /// <summary>
        /// Sets up the checker to attach the certificate that matches the given thumbprint from the
        /// store, then runs it as a data task in a form. The form's caption comes from the resource
        /// key.
        /// </summary>
        private void AttachCertificate(string thumbprint)
        {
            var certificateChecker = new MdasCertificateChecker();
            certificateChecker.Mode = MdasCertificateCheckerMode.AttachByThumbprintFromStorage;
            certificateChecker.ThumbprintToAttachFromStorage = thumbprint;
            certificateChecker.AttachUiEvents();


            var eventArgs = new DataTaskEventArgs(Lang.GetString("SertifikatoRegistravimas"), certificateChecker, true);
            UiSystem.RunDataTaskForm(eventArgs, true);
        }

        private void ExportCertificate()
        {

        }

        /// <summary>
        /// Gives the drag operation the CSR path as its only file, so request.csr can be dragged
        /// out of the window.
        /// </summary>
        private void OnDragBeginned(object sender, UiDragEventArgs eventArgs)
        {
            var dragData = new DragDropData();
            dragData.FilesPaths = new List<string> { reqCsrPath };
            eventArgs.Data = dragData;
        }

        /// <summary>
        /// Runs the given arguments through cmd.exe with stdout captured; passing "/c certreq ..."
        /// makes cmd exit once certreq ends. Off Windows the stand-in cmd.exe beside the program
        /// (stubs/CertReq) runs them.
        /// </summary>
        private string ExecuteExe(string command)
        {
            var cmdProcess = new Process();
            var startInfo = new ProcessStartInfo();
            startInfo.FileName = System.Environment.OSVersion.Platform == PlatformID.Win32NT ? "cmd.exe" : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cmd.exe");
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            // certreq receives absolute quoted paths, so the working directory does not affect
            // where it reads and writes.
            startInfo.WorkingDirectory = MuitineApplication.Environment.WorkDirectory;
            cmdProcess.StartInfo = startInfo;
            // The arguments are set after StartInfo is assigned. This still takes effect, because
            // Process keeps a reference to the same ProcessStartInfo object.
            startInfo.Arguments = command;
            cmdProcess.Start();
            // Reading all of stdout before waiting stops the child from blocking on a full pipe.
            // ReadToEnd returns once the output stream closes, after which WaitForExit waits at
            // most 5000 ms more. The exit code is not checked.
            var output = cmdProcess.StandardOutput.ReadToEnd();
            cmdProcess.WaitForExit(5000);
            return output;

        }
        public override async Task Save()
        {
           
           await base.Save();
            
        }
    }
}
