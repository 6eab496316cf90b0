/*
 * Hosts the circulation report dialog as a window. It creates the controller in edit mode, takes
 * the layout from CirculationPdfReportUiModelDescriptor and the title from the row, and relabels
 * the save command as the generate action. Accepting runs the controller's Save and copies its
 * success flag.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

using Fendezo.Klevas;

using Fendezo.Muitine.Core.Controls.Forms;
using System.Threading.Tasks;
using Fendezo.Muitine.Core.Application;
using System.Drawing;

namespace Fendezo.Muitine.Warehouse
{
	public class CirculationPdfReportUiModelForm
		: MuitineEditForm
	{
		public CirculationPdfReportUiModelForm() : base(null)
		{
			base.UiFormStyle = UiFormStyle.Window;
		}

		public override void OnFormLoad()
		{
			base.OnFormLoad();

			// The row must be a CirculationReportProperties; any other type makes the cast null
			// and this line throw.
			UiForm.Text = (Controller.OrmDataRow as CirculationReportProperties).Title;
		}

		protected override IUiContainer GetCommandsContainer()
		{
			CommandsAlignment = ContentAlignment.BottomCenter;
			var container = new UiModelControlsContainer();
			var inputContainer = (IUiInputContainer)base.GetCommandsContainer();
			inputContainer.Initialize(1, 2);

			SaveButton.Text = Lang.GetString("Generate");
			SaveButton.Width = 105;

			CancelButton.Width = 105;

			inputContainer.Set(SaveButton, 0, 0);
			inputContainer.Set(CancelButton, 1, 0);
			return inputContainer;
		}

		protected override IUiModelDescriptor GetDataDescriptor()
		{
			var result = new CirculationPdfReportUiModelDescriptor(
					Controller as CirculationPdfReportUiModelController);

			result.Initialize(Factory);

			return result;
		}

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource) =>
			new CirculationPdfReportUiModelController(factory, dataSource as CirculationReportProperties)
			{
				IsEditMode = true
			};

		protected override async Task AcceptAction()
		{
			await Controller.Save();
			// If Save throws, this line is skipped. If the user declines the overwrite, the flag
			// stays as Save found it.
			IsAcceptActionSuccess = Controller.IsSaveActionSuccess;
		}
	}
}
