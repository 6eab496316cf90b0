/*
 * Implements a dialog that imports data from an older warehouse data folder. The constructor
 * creates the controller over a fresh ImportFromOldArgs, GetDataDescriptor lays out the fields,
 * and GetCommandsContainer relabels the save button. On accept, the last folder name of
 * OldMuitinePath is checked against MsWarehouses olddataname. If that name is not used yet, an
 * importer is built on a background task and passed to the data-task form, and then the dialog
 * closes; otherwise a warning is shown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Warehouse.Runners;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.Warehouse;

public class WarehouseDataImportUiModelForm : MuitineEditForm
{
    /// <summary>
    /// The form is given no data source through base; the controller and its ImportFromOldArgs are
    /// created just below instead.
    /// </summary>
    public WarehouseDataImportUiModelForm() : base(null)
    {
        UiFormStyle = UiFormStyle.Simple;
        Controller = GetController(UiSystem.Instance.Factory, new ImportFromOldArgs());
        Text = "Duomenų importavimas iš \"Sandėlis\" programos";
    }

    public override void Initialize(Factory factory)
    {
        base.Initialize(factory);
        Initialize(Controller, true);
    }

    protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
    {
        // The controller starts in edit mode so its bound controls accept input.
        return new ImportDataFromWarehouseUiModelController(factory, dataSource as ImportFromOldArgs) { IsEditMode = true };
    }

    public override void OnAfterFormLoad()
    {
        base.OnAfterFormLoad();

        var fileInfo = Controller as ImportDataFromWarehouseUiModelController;
    }

    protected override async Task AcceptAction()
    {
        await Task.CompletedTask;

        var importSettings = Controller.OrmDataRow as ImportFromOldArgs;
        // GetFileName returns the last path segment, so a folder path ending in \Store1 gives
        // "Store1". Null settings or a null path give "".
        var oldWarehouseName = System.IO.Path.GetFileName(importSettings?.OldMuitinePath ?? "");
        var canRun = CanRunImporter(oldWarehouseName);

        if (canRun)
        {
            Task<DataTaskEventArgs> task;
            // StartNew builds the importer on a pool thread, and Wait blocks until it is ready.
            // Any exception thrown in the lambda resurfaces there wrapped in an
            // AggregateException.
            task = Task.Factory.StartNew(() =>
            {
                var loggerFactory = FendezoApplication.Services.GetService(typeof(ILoggerFactory)) as ILoggerFactory;
                // The logger factory comes from the application service provider.
                var taskRunner = new WarehouseDataImporter(MuitineApplication.Environment, importSettings.OldMuitinePath, loggerFactory.CreateLogger<WarehouseDataImporter>()) {LogWidth = 100, LogLevel = 0};
                return new DataTaskEventArgs(Lang.GetString("OldWarehouseDataImport"), taskRunner);
            });
            task.Wait();
            // The importer itself runs inside the data-task form; the dialog closes only after
            // that call returns.
            UiSystem.RunDataTaskForm(task.Result);
            Close();
        }
        else UiWarnBox.Show(Lang.GetString("WarehouseWereAlreadyImported_", oldWarehouseName), @"\?\!&Ok", Lang.GetString("Attention"), UiMessageBoxIcon.Warning);
    }

    /// <summary>
    /// Returns true when no MsWarehouses row has a matching olddataname, or when the name is empty
    /// (then even if a row matched). A failing query is swallowed and returns false, so the import
    /// is blocked and the user sees the already-imported warning.
    /// </summary>
    private bool CanRunImporter(string oldWarehouseName)
    {
        var result = false;

        try
        {
            var row = new OrmEntityRow().GetList<MsWarehouses>(MuitineApplication.Environment, new Expression().Eq("olddataname", oldWarehouseName)).FirstOrDefault();
            result = row == null || string.IsNullOrEmpty(oldWarehouseName);
        }
        catch
        {
            //ignore
        }

        return result;
    }

    protected override IUiContainer GetCommandsContainer()
    {
        CommandsAlignment = System.Drawing.ContentAlignment.BottomCenter;
        var container = new UiModelControlsContainer();

        // The base container is treated as an IUiInputContainer of one row and two cells: Save
        // goes in cell 0 and Cancel in cell 1.
        var uiControl = (IUiInputContainer) base.GetCommandsContainer();
        uiControl.Initialize(1, 2);
        SaveButton.Text = Lang.GetString("Importuoti");

        uiControl.Set(SaveButton, 0);
        uiControl.Set(CancelButton, 1);
        return uiControl;
    }

    protected override IUiModelDescriptor GetDataDescriptor()
    {
        var descriptor = new ImportFromWarehouseUiModelDescriptor(Controller as ImportDataFromWarehouseUiModelController);
        // The descriptor is initialized with the form's Factory before the form uses it.
        descriptor.Initialize(Factory);
        return descriptor;
    }
}
