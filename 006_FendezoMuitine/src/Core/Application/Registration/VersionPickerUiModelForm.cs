/*
 * Dialog that hosts the version picker for a LicenceInfo. Initialize builds the controller in edit
 * mode over it, and the base form then asks GetDataDescriptor for the layout, which reuses that
 * same controller.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.Application.Registration
{
	/// <summary>
	/// First-run dialog where the licence version is picked. Cancel stops the start.
	/// </summary>
	public class VersionPickerUiModelForm : UiModelSimpleEditForm
	{
		public VersionPickerUiModelForm() : base()
		{
			Text = Lang.GetString("VersijosPasirinkimas");
			UiFormStyle = UiFormStyle.FlatBorderDialog;
			// Enter accepts the dialog, so one keystroke confirms the chosen version.
			UseAcceptButtonOnEnter = true;
			ShowInTaskbar = true;
		}

		public void Initialize(Factory factory, LicenceInfo dataSource)
		{
			var controller = new VersionPickerUiModelController(factory, dataSource);
			controller.IsEditMode = true;
			Initialize(controller, false);
		}

		protected override IUiModelDescriptor GetDataDescriptor()
		{
			var output = new VersionPickerUiModelDescriptor((VersionPickerUiModelController)Controller);
			output.Initialize(Factory);
			return output;
		}

		protected override int AcceptChangesWarnBox()
		{
			return 2;
		}
	}
}
