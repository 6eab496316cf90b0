/*
 * Builds the settings editor for MdasParameters: lazily created, data-bound text boxes for contact
 * and server details, a remarks box, and a certificate picker paired with an actions button.
 * InitializeControls assigns every Lazy factory before calling the base, so each control is
 * created only on the first read of its property. Certificate actions run an
 * MdasCertificateChecker in a data-task form, each in its own mode. The result of a silent
 * Check-mode run is shown in a warning label. After an attach, UpdateUi re-runs that check and
 * reloads SignCert on the shared dataSource.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Emv.Messages;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Mdas.Messages
{
    public class MdasParametersUiModelController : TraderParametersUiModelController<MdasParameters>
    {
        /// <summary>
        /// Each Lazy field stays null until InitializeControls runs, so reading the matching
        /// property earlier throws; once created, a control is reused on every later read.
        /// </summary>
        private Lazy<UiModelControl> contactPersonTextBox;
        private Lazy<UiModelControl> contactEmailTextBox;
        private Lazy<UiModelControl> contactPhoneTextBox;
        private Lazy<UiModelControl> contactServerTextBox;
        private Lazy<UiModelControl> contactPortTextBox;
        private Lazy<UiModelControl> remarksTextBox;
        private Lazy<UiModelControl> certificatePicker;
        private Lazy<IUiControl> certificateWarningTextBox;
        /// <summary>
        /// Set only inside the certificatePicker factory, and read again later by that factory's
        /// SizeChanged handler.
        /// </summary>
        private IUiBindableControl certificatePickerControl;

        public MdasParametersUiModelController() : base()
        {
        }

        /// <summary>
        /// Passes the factory and data row straight to the base, which supplies Factory and
        /// dataSource to the control factories below.
        /// </summary>
        public MdasParametersUiModelController(Factory factory, Fendezo.Klevas.Core.Orm.IOrmDataRow dataEngine) : base(factory, dataEngine)
        {
        }

        public UiModelControl ContactPersonTextBox => contactPersonTextBox.Value;
        public UiModelControl ContactEmailTextBox => contactEmailTextBox.Value;
        public UiModelControl ContactPhoneTextBox => contactPhoneTextBox.Value;
        public UiModelControl ContactServerTextBox => contactServerTextBox.Value;
        public UiModelControl ContactPortTextBox => contactPortTextBox.Value;
        public UiModelControl RemarksTextBox => remarksTextBox.Value;
        public UiModelControl CertificatePicker => certificatePicker.Value;
        public IUiControl CertificateWarningTextBox => certificateWarningTextBox.Value;

        protected override void InitializeControls()
        {
            // The picker is docked left inside a fixed-height panel, with the actions button
            // docked right.
            this.certificatePicker = new Lazy<UiModelControl>(() =>
            {
                var container = Factory.UserInterface.Containers.Panel;
                container.AutoSize = false;
                
                var certificateAssignButton = GetButton(Lang.GetString( "Veiksmai"), ShowActionsContextMenu, new Size(50, 21));

                var certificatePickerDescriptor = new MdasCertificateUiModelPicker();
                certificatePickerDescriptor.Initialize(Factory);
                // Binds the picker to the SignCert property of dataSource, the same property
                // UpdateUi overwrites.
                certificatePickerDescriptor.SetBinding(dataSource, "SignCert");
                certificatePickerControl = certificatePickerDescriptor.GetControl() as IUiBindableControl;

                certificateAssignButton.UiDockStyle = UiDockStyle.Right;
                certificatePickerControl.UiAnchorStyle = UiAnchorStyle.Left | UiAnchorStyle.Right;
                certificatePickerControl.Location = new Point(0, 0);
                
                container.AddControl(certificatePickerControl);
                container.AddControl(certificateAssignButton);

                // The starting size is simply the sum of both widths; the SizeChanged handler then
                // keeps a 5-pixel gap by giving the picker whatever width the button leaves.
                container.Size = new Size(certificatePickerControl.Width + certificateAssignButton.Width, 24);
                container.SizeChanged += (sender, e) => certificatePickerControl.Width = container.Width - certificateAssignButton.Width - 5;

                var result = GetControl("CertificatePicker", "", container, container);
                
                // The width is set after GetControl has wrapped the panel, so the handler resizes
                // the picker; with the 50-pixel button requested above, the picker gets 440 - 50 -
                // 5 = 385.
                container.Width = 440;
                
                return result;
            });

            this.certificateWarningTextBox = new Lazy<IUiControl>(() =>
            {
                // Starts empty; CheckCertificate fills it and decides whether it is visible.
                var result = Factory.UserInterface.TextBoxes.MultilineLabel;
                result.Text = "";
                result.Resizable = true;
                
                return result;
            });

            this.contactPersonTextBox = new Lazy<UiModelControl>(() =>
            {
                // The caption is passed to GetControl, but HasCaption is turned off, so the text
                // box is shown without it; the same pattern repeats for the other contact fields.
                var result = GetControl("contactPersonTextBox", Lang.GetString( "ContactPerson"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                result.HasCaption = false;

                result.SetBinding(dataSource, "ContactPerson");
                result.IsEditMode = true;
                result.Width = 400;

                return result;
            });

            this.contactEmailTextBox = new Lazy<UiModelControl>(() =>
            {
                var result = GetControl("contactEmailTextBox", Lang.GetString( "ContactEmail"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                result.HasCaption = false;

                result.SetBinding(dataSource, "ContactEmail");
                result.IsEditMode = true;
                result.Width = 400;

                return result;
            });

            this.contactPhoneTextBox = new Lazy<UiModelControl>(() =>
            {
                var result = GetControl("contactPhoneTextBox", Lang.GetString( "ContactPhone"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                result.HasCaption = false;

                result.SetBinding(dataSource, "ContactPhone");
                result.IsEditMode = true;
                result.Width = 400;

                return result;
            });

            this.contactServerTextBox = new Lazy<UiModelControl>(() =>
            {
                // Unlike the person, email and phone boxes, the server and port boxes keep the
                // width GetControl gives them.
                var result = GetControl("contactServerTextBox", Lang.GetString("Adresas"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                result.HasCaption = false;

                result.SetBinding(dataSource, "ContactServer");
                result.IsEditMode = true;

                return result;
            });

            this.contactPortTextBox = new Lazy<UiModelControl>(() =>
            {
                var result = GetControl("contactPortTextBox", Lang.GetString("Portas"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                result.HasCaption = false;

                result.SetBinding(dataSource, "ContactPort");
                result.IsEditMode = true;

                return result;
            });

            this.remarksTextBox = new Lazy<UiModelControl>(() =>
            {
                // Has no caption and, unlike the contact boxes, is not bound to dataSource here.
                var result = GetControl("remarksTextBox", null, Factory.UserInterface.TextBoxes.EditBox, Factory.UserInterface.TextBoxes.EditBox);
                result.HasCaption = false;
                result.IsEditMode = true;
                result.Resizable = true;
                result.Size = new Size(600, 250);

                return result;
            });

            base.InitializeControls();
        }

        protected override void InitializeActionsContextMenu(ContextMenuModel menu)
        {
            // Base items come first, so the attach entry is appended after them.
            base.InitializeActionsContextMenu(menu);
            
            menu.Items.Add( new MenuItemModel( Lang.GetString("RegistruotiEsama"), null, this.CertificateAttach));
        }

        /// <summary>
        /// The checker runs in Register mode and carries the warning text, and the form for that
        /// task is shown before the base generation step runs.
        /// </summary>
        public override void CertificateGenerate()
        {
            var mdasCertificateChecker = new MdasCertificateChecker()
            {
                Mode = MdasCertificateCheckerMode.Register,
                WarningText = Lang.GetString("VartotojoSertifikatasBusPakeistas"),
            };
            mdasCertificateChecker.AttachUiEvents();

            var eventArgs = new DataTaskEventArgs(Lang.GetString("SertifikatoGeneravimas"), mdasCertificateChecker, true);
            UiSystem.RunDataTaskForm(eventArgs, true);

            base.CertificateGenerate();
        }

        /// <summary>
        /// The check comes first, so the warning label is refreshed even though SignCert is then
        /// replaced with the value from a freshly initialized MdasParameters.
        /// </summary>
        public override void UpdateUi()
        {
            CheckCertificate();
            
            var newParameters = new MdasParameters();
            newParameters.Initialize();
            
            dataSource.SignCert = newParameters.SignCert;
        }

        /// <summary>
        /// ImportOldCertificate mode registers an existing certificate; UpdateUi then rechecks it
        /// and pushes the new SignCert into the bound picker.
        /// </summary>
        public override void CertificateAttach()
        {
            var mdasCertificateChecker = new MdasCertificateChecker()
            {
                Mode = MdasCertificateCheckerMode.ImportOldCertificate
            };
            mdasCertificateChecker.AttachUiEvents();

            var eventArgs = new DataTaskEventArgs(Lang.GetString("SertifikatoRegistravimas"), mdasCertificateChecker, true);
            UiSystem.RunDataTaskForm(eventArgs, true);

            UpdateUi();
        }

        public override void CheckCertificate()
        {
            // With ThrowsException off, a failed check is reported through IsError and Exception
            // rather than thrown, so the UI can show it.
            var task = new MdasCertificateChecker()
            {
                ThrowsException = false,
                Mode = MdasCertificateCheckerMode.Check
            };
            task.Run();

            if (task.IsError)
            {
                // Reading CertificateWarningTextBox builds the label on first use, so
                // InitializeControls must already have run.
                CertificateWarningTextBox.Text = task.Exception.Message;
                CertificateWarningTextBox.ForeColor = Color.DarkRed;
                CertificateWarningTextBox.UiBorderStyle = UiBorderStyle.Single;
                CertificateWarningTextBox.Visible = true;
            }
            else
            {
                // On success the label is cleared and hidden, so an earlier warning does not
                // linger.
                CertificateWarningTextBox.Text = "";
                CertificateWarningTextBox.Visible = false;
            }
        }

        /// <summary>
        /// Opens the certificate manager console through cmd.exe, giving it the full path of
        /// certmgr.msc in the application's system directory, with that directory as the working
        /// directory.
        /// </summary>
        private void ManageStore(MdasParametersUiModelController mdasParametersUiModelController)
        {
            var process = new System.Diagnostics.Process();
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.Arguments =
                @"/c mmc " + System.IO.Path.Combine(Fendezo.Muitine.Core.Application.MuitineApplication.Environment.SystemDirectory, "certmgr.msc");
            process.StartInfo.WorkingDirectory = Fendezo.Muitine.Core.Application.MuitineApplication.Environment.SystemDirectory;
            // UseShellExecute is false, so the process starts cmd.exe directly rather than through
            // the shell.
            process.StartInfo.UseShellExecute = false;
            process.Start();
        }
    }
}
