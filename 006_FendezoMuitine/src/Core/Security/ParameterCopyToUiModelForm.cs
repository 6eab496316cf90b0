/*
 * Runs the user-to-user parameter copy as a floating edit form. The form creates its controller in
 * edit mode over the chosen user row and relabels Save as the copy command. On accept it reads
 * UserFrom and UserTo from the controller and hands them to a copy runner shown in a data-task
 * window.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using System.Drawing;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Security
{
    public class ParameterCopyToUiModelForm : MuitineEditForm
    {
        private ParameterCopyToUiModelController controller => Controller as ParameterCopyToUiModelController;

        public ParameterCopyToUiModelForm() : base()
        {
            UiFormStyle = UiFormStyle.Floating;
            Text = "Parametrų  kopijavimas";
        }

        /// <summary>
        /// The pair is read from the controller at the moment of accepting, so it reflects whatever
        /// the two pickers hold then. The success message appears only when the runner reports
        /// completion. After an exception the task window is set to stay open instead of closing.
        /// </summary>
        protected override async Task AcceptAction()
        {
            var runner = new UserParametersCopyRunner(Klevas.FendezoApplication.EnvironmentCore, controller.UserFrom, controller.UserTo);
            var args = new Klevas.Core.Controls.DataTaskEventArgs(
                    Klevas.Lang.GetString("KopijuojamiParametrai"),
                    runner, true)
            {
                LeaveOpenAfterException = true,
                CloseAfterRun = true
            };
            Klevas.Core.Application.UiSystem.RunDataTaskForm(args, true);
            if (runner.IsCompleted) Klevas.Core.Controls.UiWarnBox.Show(
                    Klevas.Lang.GetString("ParametraiVartotojoSekmingaiNukopijuoti", controller.UserFrom, controller.UserTo),
                    Klevas.Lang.GetString("Testi"), Klevas.LangSys.GetString("MSG_DEMESIO"),
                    UiMessageBoxIcon.Warning);
            // Nothing else in this method is awaited, so the returned task completes as soon as
            // the dialogs return.
            await Task.CompletedTask;
        }

        protected override IUiModelController GetController(Klevas.Core.Controls.Factory factory, OrmEntityRowCore dataSource)
            => new ParameterCopyToUiModelController(factory, dataSource as muitvart) { IsEditMode = true };

        public override IUiControl GetControl()
        {
            var ctl = base.GetControl();
            UiForm.Size = new Size(400, 180);
            return ctl;
        }
        protected override IUiContainer GetCommandsContainer()
        {
            var ctl = base.GetCommandsContainer();
            // The Save button serves as the copy command, and it is enabled here explicitly.
            SaveButton.Text = Klevas.Lang.GetString("Kopijuoti");
            SaveButton.Enabled = true;
            return ctl;
        }
        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var descriptor = new ParameterCopyToUiModelDescriptor(Controller as ParameterCopyToUiModelController);
            descriptor.Initialize(Factory);
            return descriptor;
        }
    }
}
