/*
 * Implements a dialog that joins two report files. It follows the import dialog's structure but
 * runs no pre-check: accept builds a ReportFilesJoinRunner from OldMuitinePath, UserPath and
 * OutputFolder, runs it through the data-task form, and closes the dialog.
 */
using System;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Runners;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Klevas.Core.Application;

namespace Fendezo.Muitine.Warehouse;

public class WarehouseReportMergingUiModelForm : MuitineEditForm
{
    public WarehouseReportMergingUiModelForm(): base(null)
    {
        UiFormStyle = UiFormStyle.Simple;
        // The controller is created here over a fresh ImportFromOldArgs, because the base receives
        // no data source.
        Controller = GetController(UiSystem.Instance.Factory, new ImportFromOldArgs());
        Text = "Ataskaitų apjungimas";
    }

    public override void Initialize(Factory factory)
    {
        base.Initialize(factory);
        Initialize(Controller, true);
    }

    protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
    {
        // Edit mode is enabled so the three pickers accept input.
        return new JoinTemplateUiModelController(factory, dataSource as ImportFromOldArgs) { IsEditMode = true };
    }

    public override void OnAfterFormLoad()
    {
        base.OnAfterFormLoad();

        var fileInfo = Controller as JoinTemplateUiModelController;
    }

    protected override async Task AcceptAction()
    {
        await Task.CompletedTask;

        var importSettings = Controller.OrmDataRow as ImportFromOldArgs;
        var oldWarehouseName = System.IO.Path.GetFileName(importSettings?.OldMuitinePath ?? "");

        Task<DataTaskEventArgs> task;
        // importSettings is dereferenced inside the lambda. If OrmDataRow is not an
        // ImportFromOldArgs, the exception surfaces at Wait, wrapped in an AggregateException.
        task = Task.Factory.StartNew(() =>
        {
            // The two input paths go to the constructor, and the output folder is set separately
            // through SaveOutputTo.
            var taskRunner = new ReportFilesJoinRunner(MuitineApplication.Environment, importSettings.OldMuitinePath, importSettings.UserPath) {SaveOutputTo = importSettings.OutputFolder};
            return new DataTaskEventArgs("Ataskaitų apjungimas", taskRunner, true);
        });
        task.Wait();
        // The join runs inside the data-task form, and the dialog closes once that call returns.
        UiSystem.RunDataTaskForm(task.Result);
        Close();
    }

    protected override IUiContainer GetCommandsContainer()
    {
        CommandsAlignment = System.Drawing.ContentAlignment.BottomCenter;
        var container = new UiModelControlsContainer();

        // As in the import dialog, the buttons sit in a one-row, two-cell container: Save in cell
        // 0 and Cancel in cell 1.
        var uiControl = (IUiInputContainer)base.GetCommandsContainer();
        uiControl.Initialize(1, 2);
        SaveButton.Text = "Sujungti";

        uiControl.Set(SaveButton, 0);
        uiControl.Set(CancelButton, 1);
        return uiControl;
    }

    protected override IUiModelDescriptor GetDataDescriptor()
    {
        var descriptor = new JoinTemplateUiModelDescriptor(Controller as JoinTemplateUiModelController);
        // The descriptor is initialized with the form's Factory before the form places it.
        descriptor.Initialize(Factory);
        return descriptor;
    }
}
