/*
 * Dialog that collects ExportPMFArgs and exports a report through a
 * CirculationWarehouseDetailsReportUiModelController. The constructor creates the controller in
 * edit mode and Initialize attaches it. The commands area is an input container initialised with 1
 * and 2, holding the relabelled save button at (0,0) and the cancel button at (1,0), aligned
 * bottom centre. Accepting runs the controller's Save and copies its success flag to the form.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using System;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Warehouse
{
    public class CirculationWarehouseDetailsReportUiModelForm : MuitineEditForm
	{
        public CirculationWarehouseDetailsReportUiModelForm() : base(null)
		{						
            UiFormStyle = UiFormStyle.FlatBorderDialog;
            Controller = GetController(UiSystem.Instance.Factory, new ExportPMFArgs());

            this.Text = Lang.GetString("GenerationOfReportInMDFformat");
        }
        public override void Initialize(Factory factory)
		{
			base.Initialize(factory);
			// Reuses the controller made in the constructor, passing it with true to the base
			// Initialize.
			Initialize(Controller, true);
		}

		#region CommandsContainer
		protected override IUiContainer GetCommandsContainer()
		{
			base.CommandsAlignment = System.Drawing.ContentAlignment.BottomCenter;

			UiModelControlsContainer output = new UiModelControlsContainer();
			IUiInputContainer input = (IUiInputContainer)base.GetCommandsContainer();
			input.Initialize(1, 2);

            // Both buttons get the same width of 105, and the save button is relabelled for the
            // export.
            SaveButton.Text = Lang.GetString("ExportToMDF");
			SaveButton.Width = 105;

            CancelButton.Width = 105;

            input.Set(SaveButton, 0, 0);
			input.Set(CancelButton, 1, 0);

			return input;
		}
		#endregion

		#region Events

		public override void OnAfterFormLoad()
		{
			base.OnAfterFormLoad();
			var controller = Controller as CirculationWarehouseDetailsReportUiModelController;
        }
        #endregion

        #region Methods

		protected override IUiModelDescriptor GetDataDescriptor()
		{
            var output = new CirculationWarehouseDetailsReportUiModelDescriptor(Controller as CirculationWarehouseDetailsReportUiModelController);
			output.Initialize(Factory);
			return output;
		}

		protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource) => new CirculationWarehouseDetailsReportUiModelController(factory, dataSource as ExportPMFArgs) { IsEditMode = true };

        protected override async Task AcceptAction()
		{
			var controller = Controller;
			await controller.Save();

			// The form's success flag mirrors the controller's save result once Save has finished.
			IsAcceptActionSuccess = controller.IsSaveActionSuccess;
		}
		#endregion
    }
}
