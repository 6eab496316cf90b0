/*
 * Shows the backups held by a SqliteBackupsManager in a grid and lets the user create, restore,
 * delete, export and import them from a ribbon toolbar. GetControl builds the layout and must run
 * first, because it assigns listControl and descriptor, which UpdateList and RefreshControls both
 * use. Each toolbar action makes a fresh manager, sets its Mode and file fields, and passes it to
 * UiSystem.RunDataTaskForm. It then reloads the list through UpdateList and shows a message only
 * when the result status is OK. The DataSource entity is shared: the form refills it and the list
 * descriptor displays it.
 */
using BitmapResources = Fendezo.Framework.Resources.BitmapResources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Backup;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fendezo.Muitine.Core.Application.Backup
{
    public class BackupsManagerUiModelForm : UiModelForm
    {
        private IUiContainer container;
        private IUiContainer listControl;
        private IUiRibbonButton newButton;
        private IUiRibbonButton restoreButton;
        private IUiRibbonButton deleteButton;
        private IUiRibbonButton downloadButton;
        private IUiRibbonButton uploadButton;
        private IUiRibbonButton refreshButton;
        private BackupsManagerUiModelListDescriptor descriptor;
        /// <summary>
        /// Grid control returned by the descriptor, docked to fill the list panel.
        /// </summary>
        private IUiControl cont = null;
        /// <summary>
        /// Set at the end of GetControl. Until then RefreshControls returns at once, because the
        /// buttons and descriptor are not built yet.
        /// </summary>
        private bool isLoaded = false;


        public BackupsManagerUiModelForm()
        {
            UiFormStyle = UiFormStyle.PlainForm;

            Text = Lang.GetString("Kopija");

            // Created here, before GetControl, because GetDocumentsListPanel hands this same
            // entity to the list descriptor that the grid is built from.
            DataSource = new OrmEntity<BackupFileInfoRow>();
            CloseOnEscape = true;
        }

        /// <summary>
        /// The first load of the backup list happens here, after the base handler has run.
        /// </summary>
        public override async void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();

           await UpdateList();
        }

        /// <summary>
        /// Rebuilds the grid from scratch on each call. Drawing stays suspended while rows are
        /// swapped, and the finally block resumes drawing and reloads the grid even when the
        /// manager fails. Without that, the list would stay frozen.
        /// </summary>
        private async Task UpdateList()
        {
            try
            {
                listControl.SuspendDrawing();
                DataSource.Clear();
                // A new manager is used only to read the list of backup files. Its Result.List
                // supplies one item per backup.
                BackupsManager manager = GetBackupsManager();
                manager.Mode = BackupsManagerMode.GetBackupFileInfo;
                await manager.RunAsync();
                // Each backup info item is wrapped in a BackupFileInfoRow, whose Name, Time and
                // Size fields are bound by the grid columns.
                DataSource.AddRange(manager.Result.List.Select(item => new BackupFileInfoRow(item)));
            }
            finally
            {
                listControl.ResumeDrawing();
                descriptor.PerformListDataLoad();
            }

        }

        /// <summary>
        /// Returns a new manager on every call, so the Mode, SourceFileInfo and ExternalFileName
        /// set for one action never carry over to the next.
        /// </summary>
        private BackupsManager GetBackupsManager() => new SqliteBackupsManager(MuitineApplication.Environment, null);

        public OrmEntity<BackupFileInfoRow> DataSource { get; set; }


        /// <summary>
        /// Drawing is suspended while the base form loads. RefreshControls does nothing here unless
        /// GetControl has already set isLoaded.
        /// </summary>
        public override void OnFormLoad()
        {
            try
            {
                UiForm.SuspendDrawing();

                base.OnFormLoad();

                RefreshControls();
            }
            finally
            {
                UiForm.ResumeDrawing();
            }
        }

        public override IUiControl GetControl()
        {

            IUiForm ret = base.GetControl() as IUiForm;
            // Assigns listControl and descriptor, which UpdateList depends on.
            listControl = GetDocumentsListPanel();
            listControl.UiDockStyle = UiDockStyle.Fill;
            IUiRibbon toolbar = GetToolbar();
            toolbar.UiDockStyle = UiDockStyle.Top;
            IUiContainer folderControl = GetFolderControl();
            ret.AddControl(listControl);
            ret.AddControl(toolbar);
            ret.AddControl(folderControl);

            // From here on, RefreshControls may touch the buttons and the grid selection.
            isLoaded = true;
            return ret;
        }

        private IUiContainer GetFolderControl()
        {
            IUiControl titleLabel = Factory.UserInterface.TextBoxes.TitleTextBox;
            titleLabel.Text = Lang.GetString("PMFKatalogas") + ":";
            titleLabel.BackColor = Color.Transparent;
            titleLabel.UiDockStyle = UiDockStyle.Left;
            titleLabel.BackColor = Color.Transparent;
            titleLabel.UiPadding = new UiPadding(2, 2, 5, 2);
            IUiBindableControl control = Factory.UserInterface.FilePickers.FolderNameTextBox;
            control.Width = 600;
            control.UiDockStyle = UiDockStyle.Left;
            // The text box edits the environment's BackupLocation value directly through this
            // binding.
            control.SetBinding(MuitineApplication.Environment.CoreModule.BackupLocation, "Value");
            control.MinimumSize = new Size(200, 21);
            control.MaximumSize = new Size(600, 21);
            control.Font = new Font(control.Font.FontFamily, 10);
            // Changing the folder reloads the list and the button states, so the grid follows the
            // chosen location.
            control.ValueChangedEvent += delegate (object sender) { OnAtnaujintiClick(); };
            control.BackColor = Color.Transparent;

            IUiContainer ret = Factory.UserInterface.Containers.GradientGroupSeparator;
            ret.AddControl(control);
            ret.AddControl(titleLabel);
            ret.AddControl(GetExcludeEMVcheckBox());
            ret.UiPadding = new UiPadding(5, 10, 5, 10);
            // The container's minimum size pads the text box minimum by 10 and 20. For example,
            // 200x21 gives 210x41.
            ret.MinimumSize = new Size(control.MinimumSize.Width + 10, control.MinimumSize.Height + 20);
            ret.UiDockStyle = UiDockStyle.Top;

            return ret;
        }

        private IUiControl GetExcludeEMVcheckBox()
        {
            IUiBindableControl ret = Factory.UserInterface.CheckBoxes.CheckBox;
            // Bound to BackupExcludeEmv, so ticking the box changes the environment setting rather
            // than a field on the form.
            ret.SetBinding(MuitineApplication.Environment.CoreModule.BackupExcludeEmv, "Value");
            ret.UiAnchorStyle = UiAnchorStyle.BottomLeft;
            // Any trailing colons in the translated text are removed for the check box caption.
            ret.Text = Lang.GetString("ExcludeEMVfromBackup").TrimEnd(':');

            return ret;
        }

        private void RefreshControls()
        {
            if (!isLoaded) return;

            // Restore, delete and download all need a selected row. The new, upload and refresh
            // buttons are never disabled here.
            if (descriptor.GridContents.SelectedRow == null)
            {
                restoreButton.Enabled = false;
                deleteButton.Enabled = false;
                downloadButton.Enabled = false;
            }
            else
            {
                restoreButton.Enabled = true;
                deleteButton.Enabled = true;
                downloadButton.Enabled = true;
            }
        }

        private IUiContainer GetDocumentsListPanel()
        {
            container = Factory.UserInterface.Containers.Panel;
            descriptor = new BackupsManagerUiModelListDescriptor(DataSource);
            descriptor.Initialize(Factory);
            // Every selection change re-evaluates which buttons are enabled.
            descriptor.GridContents.SelectedRowChanged += delegate (object sender, EventArgs e) { RefreshControls(); };
            cont = descriptor.GetControl();
            cont.UiDockStyle = UiDockStyle.Fill;

            container.AddControl(cont);

            return container;
        }

        private IUiRibbon GetToolbar()
        {
            IUiRibbon ret = Factory.UserInterface.Toolbars.Ribbon;
  
            try
            {
                ret.CaptionBarVisible = false;
                ret.Size = new Size(600, 90);
                ret.UiDockStyle = UiDockStyle.Top;
                ret.CaptionBarVisible = false;
                IUiRibbonTab tab = Factory.UserInterface.Toolbars.RibbonTab;
                ret.UiTabs.Add(tab);

                IUiRibbonPanel panel = Factory.UserInterface.Toolbars.RibbonPanel;
                panel.Text = Lang.GetString("Veiksmai");
                tab.UiPanels.Add(panel);
                
                // The buttons are kept in fields so RefreshControls can toggle them. Each click
                // runs the matching action method.
                newButton = GetButton(BitmapResources.NewDocument, Lang.GetString("Sukurti"), Lang.GetString("Kopija"), () => CreateBackup());
                restoreButton = GetButton(Fendezo.Muitine.Resources.BitmapResources.Save, Lang.GetString("Atstatyti"), Lang.GetString("Atstatyti"), () => RestoreBackup());
                deleteButton = GetButton(BitmapResources.DeleteDocument, Lang.GetString("PasalintiButton"), Lang.GetString("PasalintiButton"), () => DeleteBackup());
                downloadButton = GetButton(BitmapResources.ExportButton, Lang.GetString("Kopijuoti"), Lang.GetString("Kopijuoti"), () => DownloadBackup());
                uploadButton = GetButton(BitmapResources.ImportButton, Lang.GetString("Importuoti"), Lang.GetString("Importuoti"), () => UploadBackup());
                refreshButton = GetButton(BitmapResources.RefreshData, Lang.GetString("Atnaujinti"), Lang.GetString("Atnaujinti"), () => OnAtnaujintiClick());
                
                panel.UiItems.Add(newButton);
                panel.UiItems.Add(restoreButton);
                panel.UiItems.Add(deleteButton);
                panel.UiItems.Add(downloadButton);
                panel.UiItems.Add(uploadButton);
                panel.UiItems.Add(refreshButton);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }


            return ret;
        }

        private async void UploadBackup()
        {
            string fileName = UiSystem.Instance.Factory.UserInterface.FilePickers.ShowFileNameDialog(null, "Zip files|*.zip");
            // Nothing runs for an empty or whitespace file name.
            if (string.IsNullOrWhiteSpace(fileName)) return;

            // A missing file throws before any manager is created.
            if (!File.Exists(fileName)) throw new DocumentNotFoundFendezoException(Lang.GetString("FileNotFound", fileName));

            BackupsManager manager = GetBackupsManager();
            manager.Mode = BackupsManagerMode.Upload;
            // Upload mode reads the chosen zip from ExternalFileName. The info of the imported
            // backup comes back in Result.FileInfo and is used in the success message.
            manager.ExternalFileName = fileName;
            DataTaskEventArgs taskArgs = new DataTaskEventArgs(Lang.GetString("Kopija"), manager, true);
            UiSystem.RunDataTaskForm(taskArgs, true);

            // The list reloads before the status check, whatever the outcome.
            await UpdateList();

            if (manager.Result.Status == ValidationStatus.OK)
                UiWarnBox.Show(Lang.GetString("RezervineKopijaIkelta", manager.Result.FileInfo.Name), "\\?\\!&Ok", Lang.GetString("Attention"), UiMessageBoxIcon.Warning, false);
            await Task.CompletedTask;
        }

        private async void DownloadBackup()
        {
            // The null-conditional chain yields null when nothing is selected or the row is not a
            // BackupFileInfoRow, and that case throws.
            BackupFileInfoRow selectedRow = descriptor?.GridContents?.SelectedRow?.Data as BackupFileInfoRow;
            if (selectedRow == null) throw new DocumentNotFoundFendezoException(Lang.GetString("NeraAktyvausIraso"));

            // The backup's own name is offered as the default file name to save under.
            string fileName = UiSystem.Instance.Factory.UserInterface.FilePickers.SaveFileNameDialog(selectedRow.BackupInfo.Name, "Zip files|*.zip");
            if (string.IsNullOrWhiteSpace(fileName)) return;

            BackupsManager manager = GetBackupsManager();
            manager.Mode = BackupsManagerMode.Download;
            manager.SourceFileInfo = selectedRow.BackupInfo;
            manager.ExternalFileName = fileName;
            DataTaskEventArgs taskArgs = new DataTaskEventArgs(Lang.GetString("Kopija"), manager, true);
            UiSystem.RunDataTaskForm(taskArgs, true);

            await UpdateList();

            if (manager.Result.Status == ValidationStatus.OK)
                UiWarnBox.Show(Lang.GetString("RezervineKopijaIssaugota", manager.ExternalFileName), "\\?\\!&Ok", Lang.GetString("Attention"), UiMessageBoxIcon.Warning, false);
            await Task.CompletedTask;
        }

        private async void DeleteBackup()
        {
            // Any failure, including having no selected row, is shown in an exception box instead
            // of leaving the async void handler.
            try
            {
                BackupFileInfoRow selectedRow = descriptor?.GridContents?.SelectedRow?.Data as BackupFileInfoRow;
                if (selectedRow == null) throw new DocumentNotFoundFendezoException(Lang.GetString("NeraAktyvausIraso"));
                // When the warn box returns 2, the method returns before any manager is created,
                // so the backup is left as it is.
                if (UiWarnBox.Show(Lang.GetString("RezervineKopijaBusPasalinta", selectedRow.BackupInfo.Name), Lang.GetString("TRN_MSGBTN_YESNO"), Lang.GetString("Attention"), UiMessageBoxIcon.Question, false) == 2) return;

                BackupsManager manager = GetBackupsManager();
                manager.Mode = BackupsManagerMode.Delete;
                manager.SourceFileInfo = selectedRow.BackupInfo;
                DataTaskEventArgs taskArgs = new DataTaskEventArgs(Lang.GetString("Kopija"), manager, true);
                UiSystem.RunDataTaskForm(taskArgs, true);

                await UpdateList();


                if (manager.Result.Status == ValidationStatus.OK)
                    UiWarnBox.Show(Lang.GetString("RezervinekopijaPasalinta", manager?.SourceFileInfo?.Name), "\\?\\!&Ok", Lang.GetString("Kopija"), UiMessageBoxIcon.Warning, false);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        private async void RestoreBackup()
        {
            try 
            { 
                BackupFileInfoRow selectedRow = descriptor?.GridContents?.SelectedRow?.Data as BackupFileInfoRow;
                if (selectedRow == null) throw new DocumentNotFoundFendezoException(Lang.GetString("NeraAktyvausIraso"));
                // As in DeleteBackup, a return value of 2 from the warn box stops the action
                // before a manager exists.
                if (UiWarnBox.Show(Lang.GetString("RezervineKopijaBusAtstatyta", selectedRow.BackupInfo.Name), Lang.GetString("TRN_MSGBTN_YESNO"), Lang.GetString("Attention"), UiMessageBoxIcon.Question, false) == 2) return;

                BackupsManager manager = GetBackupsManager();
                manager.Mode = BackupsManagerMode.Restore;
                manager.SourceFileInfo = selectedRow.BackupInfo;
                DataTaskEventArgs taskArgs = new DataTaskEventArgs(Lang.GetString("Kopija"), manager, true);
                UiSystem.RunDataTaskForm(taskArgs, true);

                await UpdateList();

                // The success message takes its name from SourceFileInfo, the backup that was
                // restored.
                if (manager.Result.Status == ValidationStatus.OK)
                    UiWarnBox.Show(Lang.GetString("RezervinekopijaSukurta", manager?.SourceFileInfo?.Name), "\\?\\!&Ok", Lang.GetString("Kopija"), UiMessageBoxIcon.Warning, false);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        private async void CreateBackup()
        {
            try
            {
                BackupsManager manager = GetBackupsManager();
                // Create needs no selection. The new backup's info is read from Result.FileInfo
                // for the message.
                manager.Mode = BackupsManagerMode.Create;
                DataTaskEventArgs taskArgs = new DataTaskEventArgs(Lang.GetString("Kopija"), manager, true);
                UiSystem.RunDataTaskForm(taskArgs, true);

                await UpdateList();

                if (manager.Result.Status == ValidationStatus.OK)
                    UiWarnBox.Show(Lang.GetString("RezervinekopijaSukurta", manager.Result.FileInfo.Name), "\\?\\!&Ok", Lang.GetString("Kopija"), UiMessageBoxIcon.Warning, false);
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// The refresh button and folder changes both end here. The buttons are re-evaluated after
        /// reloading, because the previous selection may no longer exist.
        /// </summary>
        private async void OnAtnaujintiClick()
        {
            await UpdateList();
            RefreshControls();
        }

        /// <summary>
        /// Builds a large ribbon button. Both the bitmap and the action are optional.
        /// </summary>
        private IUiRibbonButton GetButton(Bitmap bitmap, string caption, string tooltip, Action action = null)
        {
            IUiRibbonButton ret = Factory.UserInterface.Toolbars.RibbonButton;
            ret.UiMinSizeMode = UiRibbonElementSizeMode.Large;
            ret.UiMaxSizeMode = UiRibbonElementSizeMode.Large;
            if (bitmap != null)
            {
                // White pixels are made transparent on the passed bitmap itself before the 24 and
                // 16 pixel thumbnails are taken from it.
                bitmap.MakeTransparent(Color.White);
                ret.Image = bitmap.GetThumbnailImage(24, 24, null, IntPtr.Zero);
                ret.SmallImage = bitmap.GetThumbnailImage(16, 16, null, IntPtr.Zero);
            }
            // Without an action, the button gets no click handler.
            if (action != null) ret.Click += delegate (object sender, EventArgs e) { action(); };
            ret.ToolTipText = tooltip;
            ret.Text = caption;

            return ret;
        }
    }
}
