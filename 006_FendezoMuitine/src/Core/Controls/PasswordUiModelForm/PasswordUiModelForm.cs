/*
 * Modal password prompt. ShowInputPasswordForm opens PasswordUiModelForm over a fresh
 * PasswordFormSource. It returns the typed password, or an empty string when the dialog result is
 * not 1. The form creates an edit-mode PasswordUiModelController, and the descriptor lays out that
 * controller's lazily built password box under a caption. Save refuses an empty password with a
 * warning. After load, the form title is set and the controls dispatcher is refreshed whenever the
 * document state changes.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Core.Controls.PasswordUiModelForm
{
	public class PasswordUiModelForm : MuitineEditForm
	{
		public PasswordUiModelForm() : base((controller) =>
		{
			// The descriptor factory receives the form's controller and casts it to
			// PasswordUiModelController.
			return new PasswordUiModelDescriptor(controller as PasswordUiModelController);
		})
		{
			UiFormStyle = UiFormStyle.ModalDialog;
		}

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
		{
			// The controller constructor forwards the item as PasswordFormSource. For any other
			// IPasswordFormItem implementation, that as cast yields null.
			return new PasswordUiModelController(factory, dataSource as IPasswordFormItem)
			{
				IsEditMode = true
			};
		}

		public override void OnAfterFormLoad()
		{
			base.OnAfterFormLoad();
			PasswordUiModelController passwordUiModelController = Controller as PasswordUiModelController;
			UiForm.Text = passwordUiModelController.GetFormCaption();

			// Update(true) runs once at load. Each later document state change calls
			// Update(false).
			passwordUiModelController.DocumentStateChanged += (sender, e) => ControlsDispatcher.Update(false);
			ControlsDispatcher.Update(true);
		}


		public static string ShowInputPasswordForm()
		{
			PasswordFormSource dataSource = new PasswordFormSource();
			DataSourceEventArgs args = new DataSourceEventArgs(dataSource);
			// Only a dialog result of 1 counts as confirmation. Any other result sets Cancel and
			// returns an empty string.
			if (UiSystem.ShowDialog(() =>
			{
				PasswordUiModelForm form = new PasswordUiModelForm();
				form.Initialize(UiSystem.Instance.Factory, args.DataSource);
				IUiForm result = form.GetControl() as IUiForm;
				return result;
			}) == 1)
				args.Cancel = false;
			else
				args.Cancel = true;
			return args.Cancel ? "" : dataSource.Password;
		}
	}

	public class PasswordUiModelDescriptor : UiModelDescriptor<PasswordUiModelController>
	{
		public PasswordUiModelDescriptor(PasswordUiModelController controller) : base(controller)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			// One captioned row holding the password box, followed by a line break.
			Add(Lang.GetString("Slaptazodis"), 1)
				.Add(controller.PasswordTextBox)
				.Add(new UiModelNextLine());
		}
	}

	public class PasswordUiModelController : MuitineUiModelController<PasswordFormSource>
	{
		private Lazy<IUiControl> passwordTextBox;
		public IUiControl PasswordTextBox => passwordTextBox.Value;

		public PasswordUiModelController() : base()
		{

		}

		internal string GetFormCaption()
		{
			return Lang.GetString("Slaptazodis");
		}

		public PasswordUiModelController(Factory factory, IPasswordFormItem dataSource) : base(factory, dataSource as PasswordFormSource)
		{ }

		protected override void InitializeControls()
		{
			base.InitializeControls();
			// The box is created on the first read of PasswordTextBox. It is bound to the Password
			// property with width 150.
			passwordTextBox = new Lazy<IUiControl>(() => GetBindableControl(dataSource, "Password", () => Factory.UserInterface.TextBoxes.PasswordTextBox, new System.Drawing.Size(150, 0), true));
		}

		public override Task Save()
		{
			// An empty password returns a completed task without calling base.Save.
			if (string.IsNullOrEmpty(DataSource.Password))
			{
				// Nepalikite slaptažodžio lauko tuščio
				UiSystem.ShowWarning(Lang.GetString("PasswordEmpty"), Lang.GetString("Testi"), Lang.GetString("MSG_DEMESIO"),
					UiMessageBoxIcon.Warning);
				return Task.CompletedTask;
			}
			return base.Save();
		}
	}

	public class PasswordFormSource : OrmEntityRowCore, IPasswordFormItem
	{
		/// <summary>
		/// Starts as an empty string, so Password is not null until something assigns null.
		/// </summary>
		private string password = "";

		public PasswordFormSource() : base()
		{

		}

		public string Password 
		{ 
			get => password;
			set => password = value;
		}
	}
}
