/*
 * Builds the content of the activation-code dialog. The controller creates an upper-case text box
 * 300 wide, bound to ActivationCode of its data source, and the descriptor adds that box as the
 * dialog's only control. The box is made lazily on first read, so InitializeControls must have run
 * before the descriptor reads ActivationCodeTextBox.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Controller of the CloudHaspActivation dialog.
	/// </summary>
	public class CloudHaspActivationUiModelController : UiModelController<CloudHaspActivationData>
	{
		/// <summary>
		/// Null until InitializeControls runs; reading ActivationCodeTextBox before then throws.
		/// </summary>
		private Lazy<UiModelControl> activationCodeTextBox;

		public UiModelControl ActivationCodeTextBox => activationCodeTextBox.Value;

		public CloudHaspActivationUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
		{
		}

		public CloudHaspActivationUiModelController() { }

		protected override void InitializeControls()
		{
			base.InitializeControls();
			IsDatabaseRowEditMode = false;

			// The binding is made when the box is first read, against the DataSource in place at
			// that moment.
			activationCodeTextBox = new Lazy<UiModelControl>(() =>
			{
				var textBox = GetControl("ActivationCodeTextBox", Lang.GetString("AktyvavimoKodas"), Factory.UserInterface.TextBoxes.UpperCaseTextBox, Factory.UserInterface.TextBoxes.UpperCaseTextBox);
				textBox.Width = 300;
				textBox.SetBinding(DataSource, "ActivationCode");
				return textBox;
			});
		}
	}

	public class CloudHaspActivationUiModelDescriptor : UiModelDescriptor<CloudHaspActivationUiModelController>
	{
		public CloudHaspActivationUiModelDescriptor(CloudHaspActivationUiModelController controller) : base(controller)
		{
		}

		public CloudHaspActivationUiModelDescriptor()
		{
		}

		protected override void InitializeComponents()
		{
			// The only control added; the descriptor reads it through the controller it was given.
			Add(controller.ActivationCodeTextBox, false);
		}
	}
}
