/*
 * Edit form around RecordsCleanerProperties whose save button takes the Salinti text. On accept,
 * the base form first accepts the edited date. A RecordsCleaner is then built on the same row, its
 * confirmation request is wired to a yes/no warning box, and it runs inside a data-task form that
 * stays open after an exception.
 */
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// Removal of archive rows by date: the date is asked, then the removal runs as a data task
    /// and asks the user before it removes anything.
    /// </summary>
    public class RecordsCleanerUiModelForm : MuitineEditForm
    {
        public RecordsCleanerUiModelForm()
        {
            Text = Lang.GetString("RecordsRemovalByDate");
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new RecordsCleanerUiModelController(factory, dataSource) { IsEditMode = true };
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var descriptor = new RecordsCleanerUiModelDescriptor(Controller as RecordsCleanerUiModelController);
            descriptor.Initialize(Factory);
            return descriptor;
        }

        protected override IUiContainer GetCommandsContainer()
        {
            var container = base.GetCommandsContainer();
            SaveButton.Text = Lang.GetString("Salinti");
            return container;
        }

        protected override async Task AcceptAction()
        {
            await base.AcceptAction();
            // When the base accept fails, the cleaner is not created or run.
            if (!IsAcceptActionSuccess)
                return;

            // The cleaner works on the same properties row that the controller edited, so the
            // DateTo just entered is the one applied.
            var cleaner = new RecordsCleaner(Controller.OrmDataRow as RecordsCleanerProperties);
            // Cancel stays false only when ShowWarning returns 1; any other result stops the
            // removal.
            cleaner.ShowWarningRequest += (text, caption, icon, args) =>
                args.Cancel = UiSystem.ShowWarning(text, Lang.GetString("Taipne"), caption, icon, false) != 1;
            UiSystem.RunDataTaskForm(new DataTaskEventArgs(Lang.GetString("RecordsRemovalByDate"), cleaner, true) { LeaveOpenAfterException = true }, false);
            // The final success flag follows the cleaner's IsError, not the result of the base
            // accept.
            IsAcceptActionSuccess = !cleaner.IsError;
        }
    }
}
