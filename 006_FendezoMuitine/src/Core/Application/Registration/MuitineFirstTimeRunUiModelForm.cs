/*
 * Shows the first-run dialog for the default application user. Initialize wraps the licence data
 * in an edit-mode controller, and GetDataDescriptor builds the controls from that controller. The
 * cast there needs Initialize to have run first.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// First-run dialog for the options of the picked version (the default application user).
	/// </summary>
	public class MuitineFirstTimeRunUiModelForm : UiModelSimpleEditForm
	{
		public MuitineFirstTimeRunUiModelForm() : base()
		{
			Text = Lang.GetString("VartotojoKodas");
			UiFormStyle = UiFormStyle.FlatBorderDialog;
			UseAcceptButtonOnEnter = true;
		}

		public void Initialize(Factory factory, LicenceInfo dataSource)
		{
			var controller = new MuitineFirstTimeRunUiModelController(factory, dataSource);
			controller.IsEditMode = true;
			Initialize(controller, false);
		}

		protected override IUiModelDescriptor GetDataDescriptor()
		{
			// The cast fails unless the controller came from Initialize in this class.
			var output = new MuitineFirstTimeRunUiModelDescriptor((MuitineFirstTimeRunUiModelController)Controller);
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
