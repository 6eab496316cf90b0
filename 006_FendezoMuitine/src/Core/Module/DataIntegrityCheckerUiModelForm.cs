/*
 * Dialog that confirms and then runs DataIntegrityChecker. Its controller is always in edit mode,
 * and the save button is relabelled. Accepting first runs the base accept logic, then the checker
 * inside a data task form.
 */
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Module
{
    /// <summary>
    /// Starts the data integrity check; the check runs as a data task with its log shown.
    /// </summary>
    public class DataIntegrityCheckerUiModelForm : UiModelSimpleEditForm
    {
        public DataIntegrityCheckerUiModelForm()
        {
            Text = Lang.GetString("Tikrinimas");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // IsEditMode is set so the form opens ready to accept, with no separate step to switch
            // into editing.
            return new UiModelController<DataIntegrityCheckerProperties>(factory, dataSource) { IsEditMode = true };
        }

        protected override IUiContainer GetCommandsContainer()
        {
            var container = base.GetCommandsContainer();
            // The caption is changed after the base has built the container that holds SaveButton.
            SaveButton.Text = Lang.GetString("Testi");
            return container;
        }

        protected override async Task AcceptAction()
        {
            await base.AcceptAction();
            // A failed base accept ends here, and the check does not start.
            if (!IsAcceptActionSuccess)
                return;
            var checker = new DataIntegrityChecker(MuitineApplication.Environment);
            UiSystem.RunDataTaskForm(new DataTaskEventArgs(Lang.GetString("Tikrinimas"), checker, true) { LeaveOpenAfterException = true }, false);
            // The accept counts as successful only when the checker reports no error.
            IsAcceptActionSuccess = !checker.IsError;
        }
    }
}
