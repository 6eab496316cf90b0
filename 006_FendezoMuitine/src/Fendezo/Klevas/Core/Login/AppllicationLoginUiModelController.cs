/*
 * Login controller over a MuitineConnectionData row. It creates its four controls lazily, so each
 * is built the first time the descriptor or form reads its property. The user and password boxes
 * bind to ApplicationUser and ApplicationPassword on the row, while the read-only server box binds
 * to this controller's ServerInfo. The settings button edits the licence server address in a
 * dialog, and Save calls UpdateSaveData on the bound row before the base save.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Registration;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Fendezo.Klevas.Core.Login
{
    public class AppllicationLoginUiModelController : UiModelController<MuitineConnectionData>
    {
        public event EventHandler LicenceDeleted;

        private Lazy<UiModelControl> serverInfoTextBox;
        private Lazy<IUiBindableControl> editServerSettingsButton;
        private Lazy<UiModelControl> applicationUserTextBox;
        private Lazy<UiModelControl> applicationPasswordTextBox;

        public UiModelControl ServerInfoTextBox => serverInfoTextBox.Value;

        public IUiBindableControl EditServerSettingsButton => editServerSettingsButton.Value;

        public UiModelControl ApplicationUserTextBox => applicationUserTextBox.Value;

        public UiModelControl ApplicationPasswordTextBox => applicationPasswordTextBox.Value;

        public AppllicationLoginUiModelController(Controls.Factory factory, IOrmDataRow dataEngine)
          : base(factory, dataEngine)
        {
        }
        public AppllicationLoginUiModelController() : base()
        {
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();

			IsDatabaseRowEditMode = false;

			applicationUserTextBox = new Lazy<UiModelControl>(() =>
			{
				var textBox = GetControl("ApplicationUserTextBox", Lang.GetString("VartotojoKodas"), Factory.UserInterface.TextBoxes.TextBox,Factory.UserInterface.TextBoxes.TextBox);
				textBox.Width = 150;
                // User codes are limited to 10 characters; the password box below allows 15.
                textBox.MaxLength = 10;
                textBox.SetBinding(dataSource, "ApplicationUser");
                // Ctrl+Shift+L in the user code box asks for confirmation. When the warn box
                // returns 1, it removes the stored licence info and raises LicenceDeleted, which
                // the login form handles by cancelling itself.
                textBox.Control.KeyPressed += (sender, e) => 
                {
                    var keyPressedEventArgs = e as KeyPressedEventArgs;
                    if (keyPressedEventArgs.KeyPressedChar == "L" && keyPressedEventArgs.Shift && keyPressedEventArgs.Control)
                    {
                        if (UiWarnBox.Show(Lang.GetString("AreYouSureWantToRemoveLicence"), LangSys.GetString("CMD_TESTI_NUTRAUKTI"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question, false) == 1)
                        {
                            MuitineApplication.Environment.LicenceManager.RemoveLicenceInfo();

                            if (LicenceDeleted != null)
                                LicenceDeleted(sender, e);
                        }
                    }
                };
				return textBox;
			});

            
			applicationPasswordTextBox = new Lazy<UiModelControl>(() =>
			{
				var textBox = GetControl("ApplicationPasswordTextBox", Lang.GetString("Slaptazodis") + ":", Factory.UserInterface.TextBoxes.PasswordTextBox, Factory.UserInterface.TextBoxes.PasswordTextBox);
				textBox.Width = 150;
				textBox.MaxLength = 15;
                textBox.SetBinding(dataSource, "ApplicationPassword");
				return textBox;
			});
            
			serverInfoTextBox = new Lazy<UiModelControl>(() =>
			{
				var textBox = GetControl("ServerInfoTextBox", "", Factory.UserInterface.TextBoxes.ViewTextBox, Factory.UserInterface.TextBoxes.ViewTextBox);
                textBox.Width = 280;
				// Binds to the controller's own ServerInfo, whose setter ignores values, so the
				// box only displays the licence server URL.
				textBox.SetBinding(this, "ServerInfo");
                textBox.HasCaption = false;
				return textBox;
			});

			editServerSettingsButton = new Lazy<IUiBindableControl>(() =>
			{
				IUiBindableControl button = Factory.UserInterface.Buttons.PictureButton;
				((IUiButtonControl)button).UiFlatStyle = UiFlatStyle.NoBorders;
				button.Click += SettingsButtonClick;
				button.Image = Muitine.Resources.BitmapResources.Properties;
				button.ToolTipText= Lang.GetString("DatabaseSettings");

				return button;
			});
		}


		public string ServerInfo
		{
			// A missing environment, licence manager, licence info or URL yields an empty string
			// instead of an exception.
			get { return MuitineApplication.Environment?.LicenceManager?.LicenceInfo?.ServerUrl??""; }
			set { }
		}

		/// <summary>
		/// An async void handler has no caller to await it, so every exception is caught here and
		/// shown in an exception box.
		/// </summary>
		private async void SettingsButtonClick(object sender, EventArgs e)
		{
			try
			{
				var licenceInfo = MuitineApplication.Environment.LicenceManager.LicenceInfo;
				// The dialog edits the object returned by BeginEdit. On result 1, CommitEdit is
				// called on the licence info, then the licence manager saves it and refreshes it.
				var editableData = licenceInfo.BeginEdit() as LicenceInfo;
				if (UiSystem.ShowDialog(() =>
				{
					var form = new MuitineServerAddressUiModelForm();
					form.Initialize(UiSystem.Instance.Factory, editableData);
					return (IUiForm)form.GetControl();
				}) == 1)
				{
					licenceInfo.CommitEdit();
					MuitineApplication.Environment.LicenceManager.SaveLicenceInfo();
					
					await MuitineApplication.Environment.LicenceManager.RefreshLicenceInfo();
                }
				else
					dataSource.CancelEdit();

                // Runs in both branches, so the server box is re-read whether the dialog was
                // accepted or not.
                UpdateScreenElements();
			}
			catch(Exception ex)
			{
				UiExceptionBox.Show(ex);
			}
		}

		public override void UpdateScreenElements()
		{
			base.UpdateScreenElements();
			// ServerInfo is computed on every read, so updating the binding picks up a changed
			// server URL.
			this.ServerInfoTextBox.UpdateBinding();
		}

        public event EventHandler LoginInformationChanged;

        private void OnLoginInformationChanged(object sender)
        {
            if (LoginInformationChanged != null)
                LoginInformationChanged(sender, new EventArgs());
        }

        public override async Task Save()
        {
            ((MuitineConnectionData)DataSource.BindableComponent).UpdateSaveData();
            await base.Save();
        }
    }
}
