/*
 * Builds and manages the edit controls for a user record: code, name, administrator flag, working
 * folder, password-required flag, and the password and restrictions buttons. InitializeControls
 * only wraps each control in a Lazy, so a control is created and bound to DataSource on the first
 * read of its property. Every property throws until InitializeControls has run.
 * UpdateScreenElements decides which controls are editable from the edit mode, whether the record
 * is new, the user code and the password-required flag. UserUiModelDescriptor arranges these
 * controls, and ChangePasswordUiModelDescriptor uses the two password boxes. After a save, the
 * controller can create the user's working folder and its shortcuts.
 */
using System;
using System.Drawing;

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using ProgressForm = Fendezo.Klevas.Core.Controls.ProgressForm;
using Fendezo.Klevas.Core.Orm;

using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Core.Security
{

    public partial class UserUiModelController : MuitineUiModelController<muitvart>
    {

        /// <summary>
        /// Null until InitializeControls assigns it, as are the other Lazy fields below.
        /// </summary>
        private Lazy<UiModelControl>? confirmPasswordTextBox;

        public event EventHandler? LoginInformationChanged;

        private Lazy<IUiControl>? isAdministratorCheckBox;
        private Lazy<IUiBindableControl>? isPasswordRequiredCheckBox;

        private Lazy<IUiControl>? passwordButton;

        private Lazy<UiModelControl>? passwordTextBox;

        private Lazy<IUiControl>? restrictionsButton;

        private Lazy<UiModelControl>? userCodeTextBox;
        private Lazy<UiModelControl>? userNameTextBox;
        private Lazy<IUiBindableControl>? workingFolderPicker;

        public UserUiModelController(Factory factory, IOrmDataRow dataEngine)
            : base(factory, dataEngine)
        {
        }

        public UserUiModelController()
        {
        }

        public UiModelControl ConfirmPasswordTextBox
        {
            get { return confirmPasswordTextBox.Value; }
        }

        public IUiControl IsAdministratorCheckBox
        {
            get { return isAdministratorCheckBox.Value; }
        }

        public IUiBindableControl IsPasswordRequiredCheckBox
        {
            get { return isPasswordRequiredCheckBox.Value; }
        }

        public IUiControl PasswordButton
        {
            get { return passwordButton.Value; }
        }

        public UiModelControl PasswordTextBox
        {
            get { return passwordTextBox.Value; }
        }

        public IUiControl RestrictionsButton
        {
            get { return restrictionsButton.Value; }
        }

        public UiModelControl UserCodeTextBox
        {
            get { return userCodeTextBox.Value; }
        }

        public UiModelControl UserNameTextBox
        {
            get { return userNameTextBox.Value; }
        }

        public IUiBindableControl WorkingFolderPicker
        {
            get { return workingFolderPicker.Value; }
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();

            ((IBindable)IsPasswordRequiredCheckBox).UpdateBinding();

            // Every action control first takes the form's edit mode, and the branch below then
            // narrows it.
            IsAdministratorCheckBox.IsEditMode = IsEditMode;
            RestrictionsButton.IsEditMode = IsEditMode;
            ((IUiControl)WorkingFolderPicker).IsEditMode = IsEditMode;
            ((IUiControl)IsPasswordRequiredCheckBox).IsEditMode = IsEditMode;
            PasswordButton.IsEditMode = IsEditMode;

            // Example: editing an existing user with code "00" leaves the code, name, working
            // folder and administrator flag read-only, while the restrictions button stays
            // editable.
            if (IsEditMode)
            {
                if (DataSource.IsNew)
                {
                    UserCodeTextBox.IsEditMode = true;
                    UserNameTextBox.IsEditMode = true;
                }
                else
                {
                    UserCodeTextBox.IsEditMode = false;
                    UserNameTextBox.IsEditMode = false;

                    if (DataSource.user_kod == "00")
                    {
                        ((IUiControl)WorkingFolderPicker).IsEditMode = false;
                        IsAdministratorCheckBox.IsEditMode = false;
                    }
                }

                // The password button is editable only in edit mode and only when a password is
                // required. Toggling the checkbox re-runs this method through its
                // ValueChangedEvent.
                if (DataSource.IsPasswordRequired)
                    PasswordButton.IsEditMode = true;
                else
                    PasswordButton.IsEditMode = false;
            }
        }

        protected override void AfterSave()
        {
            base.AfterSave();

            // Asks only when a folder is given and doesn't exist yet; a blank folder or an
            // existing one raises no question.
            if ((!String.IsNullOrWhiteSpace(DataSource.user_dir)) && (!System.IO.Directory.Exists(DataSource.user_dir)))
            {
                var caption = Lang.GetString("VartotojoKatalogasNeegzistuojaArSukurti", DataSource.user_dir.Trim());
                var result = UiWarnBox.Show(caption, Lang.GetString("Taipne"), Lang.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Warning, false);
                // The two results are compared as int values.
                if (((int)result) == ((int)UiMessageBoxResult.Yes))
                {
                    // On Yes, the folder is created first, and then a ShortcutManager in
                    // UserCreate mode for this user runs inside a maximized progress form.
                    MuitineApplication.Environment.CheckDirectory(DataSource.user_dir);

                    ShortcutManager directoryManager = new ShortcutManager(MuitineApplication.Environment);
                    directoryManager.Mode = ShortcutManagerMode.UserCreate;
                    directoryManager.CurrentUser = new UserManager(MuitineApplication.Environment, DataSource);
                    directoryManager.AttachUiEvents();

                    DataTaskEventArgs args = new DataTaskEventArgs("Shortcut creator", directoryManager, true) { Mode = ProgressForm.ProgressUiModelFormMode.Maximized };
                    UiSystem.RunDataTaskForm(args, true);

                }
            }
        }

        protected override void InitializeControls()
        {

            base.InitializeControls();

            IsDatabaseRowEditMode = true;

            // Each lambda runs on the first read of the matching property, not here, and binds to
            // DataSource as it is at that moment.
            userCodeTextBox = new Lazy<UiModelControl>(() =>
            {
                return GetUpperCaseTextBox(nameof(DataSource.user_kod), 30, true);
            });

            userNameTextBox = new Lazy<UiModelControl>(() =>
            {
                UiModelControl userName = GetTextBox(nameof(DataSource.user_name), 150, true, true);
                // Changing the name refreshes the working folder picker's binding to user_dir.
                userName.ValueChanged += (object sender) => ((IBindable)WorkingFolderPicker).UpdateBinding();
                return userName;
            });

            isAdministratorCheckBox = new Lazy<IUiControl>(() =>
            {
                var administratorCheckBox = Factory.UserInterface.CheckBoxes.CheckBox;
                ((IBindable)administratorCheckBox).SetBinding(DataSource, nameof(DataSource.IsAdministrator));
                ((IUiControl)administratorCheckBox).Text = Lang.GetString("Administratorius");
                return administratorCheckBox;
            });

            passwordTextBox = new Lazy<UiModelControl>(() =>
            {
                return GetPasswordTextBox("Password", "Slaptazodis");
            });

            confirmPasswordTextBox = new Lazy<UiModelControl>(() =>
            {
                return GetPasswordTextBox("ConfirmPassword", "ConfirmPassword");
            });

            workingFolderPicker = new Lazy<IUiBindableControl>(() =>
            {
                var workingFolderPicker = Factory.UserInterface.FilePickers.FolderNameTextBox;
                ((IUiControl)workingFolderPicker).Width = 450;
                ((IUiElement)workingFolderPicker).Resizable = true;
                ((IBindable)workingFolderPicker).SetBinding(DataSource, nameof(DataSource.user_dir));
                return workingFolderPicker;
            });

            restrictionsButton = new Lazy<IUiControl>(() =>
            {
                return GetButton(Lang.GetString("Apribojimai"), () => ShowRestrictionsForm(), 100);
            });

            isPasswordRequiredCheckBox = new Lazy<IUiBindableControl>(() =>
            {
                var passwordRequiredCheckBox = Factory.UserInterface.CheckBoxes.CheckBox;
                ((IBindable)passwordRequiredCheckBox).SetBinding(DataSource, nameof(DataSource.IsPasswordRequired));
                ((IUiControl)passwordRequiredCheckBox).Text = Lang.GetString("Reikalingas");

                // Re-running UpdateScreenElements on every change makes the password button follow
                // the checkbox at once.
                passwordRequiredCheckBox.ValueChangedEvent += (object args) => UpdateScreenElements();

                return passwordRequiredCheckBox;
            });

            passwordButton = new Lazy<IUiControl>(() =>
            {
                return GetButton(Lang.GetString("Slaptazodis"), () => ShowPasswordForm(), 100);
            });
        }

        private UiModelControl GetPasswordTextBox(string fieldName, string caption)
        {
            // fieldName names the bound property, and caption is the translation key for the
            // label.
            var passwordTextBoxControl = GetControl(fieldName, Lang.GetString(caption),
                 Factory.UserInterface.TextBoxes.PasswordTextBox,
                 Factory.UserInterface.TextBoxes.PasswordTextBox);

            passwordTextBoxControl.SetBinding(DataSource, fieldName);

            passwordTextBoxControl.Width = 200;

            return passwordTextBoxControl;
        }

        private void OnLoginInformationChanged(object sender)
        {
            // Raises LoginInformationChanged with a fresh EventArgs; nothing happens when no
            // handler is attached.
            LoginInformationChanged?.Invoke(sender, new EventArgs());
        }

        private void ShowPasswordForm()
        {
            // The dialog opens at the bottom-left screen corner of the password button. Afterwards
            // the screen is refreshed so the form reflects any change to the record.
            UserChangePasswordForm.ShowChangePasswordForm(
                 UiSystem.Instance.Factory,
                 DataSource,
                 new Point(PasswordButton.ScreenRectangle.Left, PasswordButton.ScreenRectangle.Bottom),
                 false,
                 false);

            UpdateScreenElements();
        }
    }

}
