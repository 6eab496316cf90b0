/*
 * Builds the input controls for a data-import dialog bound to an ImportFromOldArgs instance: two
 * check boxes and two folder pickers, each created the first time its property is read.
 * InitializeControls must run before any control property is read, because the Lazy fields are
 * only assigned there. Two controls write back into the shared data source. Toggling the archive
 * box recomputes whether the first folder picker is enabled, and editing the user path recomputes
 * ImportParameters.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Warehouse;

public class ImportDataFromWarehouseUiModelController : UiModelController<ImportFromOldArgs>
{
    private Lazy<IUiControl> importArchiveCheckBox;
    private Lazy<IUiControl> importParametersCheckBox;
    private Lazy<IUiBindableControl> oldMuitineFolderPicker;
    private Lazy<IUiBindableControl> userPathFolderPicker;

    public ImportDataFromWarehouseUiModelController(Factory factory, ImportFromOldArgs dataSource) : base(factory, dataSource)
    {
    }

    public ImportDataFromWarehouseUiModelController()
    {
    }

    public IUiControl ImportArchiveCheckBox => importArchiveCheckBox.Value;
    public IUiControl ImportParametersCheckBox => importParametersCheckBox.Value;

    public IUiBindableControl OldMuitineFolderPicker => oldMuitineFolderPicker.Value;

    public IUiBindableControl UserPathFolderPicker => userPathFolderPicker.Value;

    protected override void InitializeControls()
    {
        base.InitializeControls();
        // Read once here and captured by the lambda, so the archive check box's Enabled state
        // reflects the administrator flag at initialization time.
        var isAdmin = MuitineApplication.Environment.IsAdministrator;

        // Set before any control is built, so the first folder picker starts enabled when it
        // computes ImportArchive | ImportUserData.
        dataSource.ImportArchive = true;
        importArchiveCheckBox = new Lazy<IUiControl>(() =>
        {
            var checkBox = GetCheckBox("Archyvai", "ImportArchive");
            // Reading OldMuitineFolderPicker here creates that picker if it was not built yet. The
            // non-short-circuit | gives true when either flag is true.
            checkBox.ValueChangedEvent += (obj) => { OldMuitineFolderPicker.Enabled = dataSource.ImportArchive | dataSource.ImportUserData; };
            checkBox.Enabled = isAdmin;

            return checkBox;
        });
        importParametersCheckBox = new Lazy<IUiControl>(() => GetCheckBox("Parameters", "ImportParameters"));

        oldMuitineFolderPicker = new Lazy<IUiBindableControl>(() =>
        {
            var folderPicker = Factory.UserInterface.FilePickers.FolderNameTextBox;
            folderPicker.Width = 250;
            folderPicker.SetBinding(dataSource, "OldMuitinePath");
            folderPicker.AutoSize = false;
            folderPicker.Enabled = dataSource.ImportArchive | dataSource.ImportUserData;
            return folderPicker;
        });

        userPathFolderPicker = new Lazy<IUiBindableControl>(() =>
        {
            var folderPicker = Factory.UserInterface.FilePickers.FolderNameTextBox;
            folderPicker.Width = 250;
            folderPicker.SetBinding(dataSource, "UserPath");
            folderPicker.AutoSize = false;
            // ImportParameters follows the bound UserPath: any non-empty path sets it true, and
            // clearing the box to "" sets it false.
            folderPicker.ValueChangedEvent += (e) => { dataSource.ImportParameters = !string.IsNullOrEmpty(dataSource.UserPath); };
            return folderPicker;
        });
    }

    /// <summary>
    /// Binds a check box to the data-source property named by the string and takes its caption from
    /// the language table by key. Because the property name is a string, renaming it on
    /// ImportFromOldArgs is not checked at compile time.
    /// </summary>
    private IUiBindableControl GetCheckBox(string caption, string property)
    {
        var checkBox = Factory.UserInterface.CheckBoxes.CheckBox;
        checkBox.SetBinding(dataSource, property);
        checkBox.Caption = Klevas.Lang.GetString(caption);
        return checkBox;
    }
}
