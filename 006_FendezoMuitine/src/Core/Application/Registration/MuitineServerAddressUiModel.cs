/*
 * Builds the content of the server-address dialog. The controller creates a text box 400 wide,
 * bound to ServerUrl of the licence data, and the descriptor adds it as the only control. The box
 * is made lazily on first read, so InitializeControls must have run before the descriptor reads
 * ServerAddressTextBox.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Controller of the MuitineServerAddress dialog.
	/// </summary>
	public class MuitineServerAddressUiModelController : UiModelController<LicenceInfo>
	{
		/// <summary>
		/// Null until InitializeControls runs; reading ServerAddressTextBox before then throws.
		/// </summary>
		private Lazy<UiModelControl> serverAddressTextBox;

		public UiModelControl ServerAddressTextBox => serverAddressTextBox.Value;

		public MuitineServerAddressUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
		{
		}

		public MuitineServerAddressUiModelController() { }

		protected override void InitializeControls()
		{
			base.InitializeControls();
			IsDatabaseRowEditMode = false;

			serverAddressTextBox = new Lazy<UiModelControl>(() =>
			{
				var textBox = GetControl("ServerAddressTextBox", Lang.GetString("MuitineServerioAdresas"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
				textBox.Width = 400;
				// The binding is made when the box is first read, against the DataSource in place
				// at that moment.
				textBox.SetBinding(DataSource, "ServerUrl");
				return textBox;
			});
		}
	}

	public class MuitineServerAddressUiModelDescriptor : UiModelDescriptor<MuitineServerAddressUiModelController>
	{
		public MuitineServerAddressUiModelDescriptor(MuitineServerAddressUiModelController controller) : base(controller)
		{
		}

		public MuitineServerAddressUiModelDescriptor()
		{
		}

		protected override void InitializeComponents()
		{
			// The only control added; it is built on this first read.
			Add(controller.ServerAddressTextBox, false);
		}
	}
}
