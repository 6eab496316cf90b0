/*
 * Shows the server-address dialog. Initialize wraps the licence data in an edit-mode controller,
 * and GetDataDescriptor builds the controls from that controller. The cast there needs Initialize
 * to have run first.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// Dialog for the address of the Muitine server that company licences connect to.
	/// </summary>
	public class MuitineServerAddressUiModelForm : UiModelSimpleEditForm
	{
		public MuitineServerAddressUiModelForm() : base()
		{
			Text = Lang.GetString("MuitineServerioAdresas");
			UiFormStyle = UiFormStyle.FlatBorderDialog;
			UseAcceptButtonOnEnter = true;
		}

		public void Initialize(Factory factory, LicenceInfo dataSource)
		{
			var controller = new MuitineServerAddressUiModelController(factory, dataSource);
			controller.IsEditMode = true;
			Initialize(controller, false);
		}

		protected override IUiModelDescriptor GetDataDescriptor()
		{
			// The cast fails unless the controller came from Initialize in this class.
			var output = new MuitineServerAddressUiModelDescriptor((MuitineServerAddressUiModelController)Controller);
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
