/*
 * Builds the content of the first-run dialog. The controller creates a text box 150 wide, bound to
 * DefaultApplicationUser of the licence's FirstTimeOptions, and the descriptor adds it as the only
 * control. The box is made lazily, so InitializeControls must run first, and FirstTimeOptions must
 * be set when the box is first read.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Controller of the MuitineFirstTimeRun dialog.
	/// </summary>
	public class MuitineFirstTimeRunUiModelController : UiModelController<LicenceInfo>
	{
		/// <summary>
		/// Null until InitializeControls runs; reading DefaultUserTextBox before then throws.
		/// </summary>
		private Lazy<UiModelControl> defaultUserTextBox;

		public UiModelControl DefaultUserTextBox => defaultUserTextBox.Value;

		public MuitineFirstTimeRunUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
		{
		}

		public MuitineFirstTimeRunUiModelController() { }

		protected override void InitializeControls()
		{
			base.InitializeControls();
			IsDatabaseRowEditMode = false;

			defaultUserTextBox = new Lazy<UiModelControl>(() =>
			{
				var textBox = GetControl("DefaultUserTextBox", Lang.GetString("VartotojoKodas"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
				textBox.Width = 150;
				// The binding goes to the FirstTimeOptions object present at this moment, so
				// replacing that object later leaves the box bound to the old one.
				textBox.SetBinding(DataSource.FirstTimeOptions, "DefaultApplicationUser");
				return textBox;
			});
		}
	}

	public class MuitineFirstTimeRunUiModelDescriptor : UiModelDescriptor<MuitineFirstTimeRunUiModelController>
	{
		public MuitineFirstTimeRunUiModelDescriptor(MuitineFirstTimeRunUiModelController controller) : base(controller)
		{
		}

		public MuitineFirstTimeRunUiModelDescriptor()
		{
		}

		protected override void InitializeComponents()
		{
			// The only control added; it is built on this first read.
			Add(controller.DefaultUserTextBox, false);
		}
	}
}
