/*
 * Shows the activation-code dialog. Initialize wraps the data in an edit-mode controller and hands
 * it to the base form, and GetDataDescriptor builds the dialog's controls from that controller.
 * The cast there needs Initialize to have run first.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Dialog for the activation code of a cloud licence; cancelling leaves the licence inactive.
	/// </summary>
	public class CloudHaspActivationUiModelForm : UiModelSimpleEditForm
	{
		public CloudHaspActivationUiModelForm() : base()
		{
			Text = Lang.GetString("AktyvavimoKodas");
			UiFormStyle = UiFormStyle.FlatBorderDialog;
			UseAcceptButtonOnEnter = true;
		}

		public void Initialize(Factory factory, CloudHaspActivationData dataSource)
		{
			var controller = new CloudHaspActivationUiModelController(factory, dataSource);
			controller.IsEditMode = true;
			Initialize(controller, false);
		}

		protected override IUiModelDescriptor GetDataDescriptor()
		{
			// The cast fails unless the controller came from Initialize in this class.
			var output = new CloudHaspActivationUiModelDescriptor((CloudHaspActivationUiModelController)Controller);
			output.Initialize(Factory);
			return output;
		}

		protected override int AcceptChangesWarnBox()
		{
			// Returns the fixed value 2 on every call, whatever was edited.
			return 2;
		}
	}
}
