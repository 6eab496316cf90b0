/*
 * Builds the controls for a dialog that combines two report files into an output folder, reusing
 * ImportFromOldArgs as the bound data. The first file is bound to OldMuitinePath, the second to
 * UserPath, and the output folder to OutputFolder. Each control is created lazily on the first
 * read of its property, so InitializeControls must run first. The pickers do not react to one
 * another; each one only writes its own property.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Bd;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.Warehouse;

public class JoinTemplateUiModelController : UiModelController<ImportFromOldArgs>
{
    private Lazy<IUiBindableControl> document1FolderPicker;
    private Lazy<IUiBindableControl> document2FolderPicker;
    private Lazy<IUiBindableControl> outputFolderPicker;

    public JoinTemplateUiModelController(Factory factory, ImportFromOldArgs dataSource) : base(factory, dataSource)
    {
    }

    public JoinTemplateUiModelController()
    {
    }

    public IUiBindableControl Document1FolderPicker => document1FolderPicker.Value;

    public IUiBindableControl Document2FolderPicker => document2FolderPicker.Value;

    public IUiBindableControl OutputFolderPicker => outputFolderPicker.Value;

    protected override void InitializeControls()
    {
        base.InitializeControls();
        var isAdmin = MuitineApplication.Environment.IsAdministrator;

        document1FolderPicker = new Lazy<IUiBindableControl>(() =>
                                                             {
                                                                 // This is a file-name picker, so the user picks a
                                                                 // single file rather than a folder.
                                                                 var folderPicker = Factory.UserInterface.FilePickers.FileNameTextBox;
                                                                 // The mask uses the file-dialog filter format
                                                                 // "description|patterns", with patterns separated by
                                                                 // semicolons. It limits the choices to .xlsx and
                                                                 // .zip files.
                                                                 folderPicker.SetMask("Excel or Zip Files|*.xlsx;*.zip");
                                                                 folderPicker.Width = 250;
                                                                 // The binding names the property as a string, so a
                                                                 // rename on ImportFromOldArgs is not caught by the
                                                                 // compiler.
                                                                 folderPicker.SetBinding(dataSource, "OldMuitinePath");
                                                                 folderPicker.AutoSize = false;

                                                                 return folderPicker;
                                                             });

        document2FolderPicker = new Lazy<IUiBindableControl>(() =>
                                                             {
                                                                 // The setup matches the first picker, except that
                                                                 // this picker writes to UserPath.
                                                                 var folderPicker = Factory.UserInterface.FilePickers.FileNameTextBox;
                                                                 folderPicker.SetMask("Excel or Zip Files|*.xlsx;*.zip");
                                                                 folderPicker.Width = 250;
                                                                 folderPicker.SetBinding(dataSource, "UserPath");
                                                                 folderPicker.AutoSize = false;

                                                                 return folderPicker;
                                                             });

        outputFolderPicker = new Lazy<IUiBindableControl>(() =>
                                                         {
                                                             // The output target is a folder, so this picker uses
                                                             // the folder-name control instead of the file-name
                                                             // one.
                                                             var folderPicker = Factory.UserInterface.FilePickers.FolderNameTextBox;
                                                             // This picker is 30 units wider than the two file
                                                             // pickers, which are 250.
                                                             folderPicker.Width = 280;
                                                             folderPicker.SetBinding(dataSource, "OutputFolder");
                                                             // The font keeps the current family, and the size is
                                                             // fixed at 10. The Font(FontFamily, float)
                                                             // constructor measures that size in points.
                                                             folderPicker.Font = new System.Drawing.Font(folderPicker.Font.FontFamily, 10);
                                                             folderPicker.BackColor = System.Drawing.Color.Transparent;
                                                             folderPicker.AutoSize = false;

                                                             return folderPicker;
                                                         });
    }
}
