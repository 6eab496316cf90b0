/*
 * Drives the updater dialog. The user picks a source (internet, a cached earlier version or a
 * file), and each change reloads the update description into the bound MuitineUpdateInfo. Save
 * then hands the chosen source to the IApplicationUpdater service and runs it in a progress form.
 * The controller builds its controls lazily in InitializeControls, and the descriptor lays them
 * out. UpdateInfoUserControl shows the description, a what's-new box and an activity picture while
 * loading. UpdateScreenElements shows the file picker or the old-version picker to match the
 * source, then refreshes the info panel and the form buttons.
 */
using Fendezo.Muitine.Core.Application.Update;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Updates;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Fendezo.Klevas.Core.Application;
using Microsoft.Extensions.DependencyInjection;
using Fendezo.Framework.Resources;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Framework.Core;
using ComboBoxControl = Fendezo.Klevas.Core.Controls.ComboBoxControl;

namespace Fendezo.Muitine.Core.Application.Updater
{
    public class UpdaterUiModelController : UiModelController<MuitineUpdateInfo>
    {
        /// <summary>
        /// These Lazy fields are null until InitializeControls runs, so reading the matching
        /// properties earlier throws.
        /// </summary>
        Lazy<UiModelControl> updatesLocationPicker;
        Lazy<IUiControl> oldVersionPicker;
        Lazy<IUiControl> updatesFileNamePicker;
        Lazy<IUiControl> updateInfoTextBox;

        /// <summary>
        /// Created only when UpdateInfoTextBox is first built; until then the null checks skip
        /// ShowActivity, HideActivity and Refresh.
        /// </summary>
        UpdateInfoUserControl updateInfoModel;

        OldVersionsCache cache;

        public UiModelControl UpdatesLocationPicker => updatesLocationPicker.Value;
        public IUiControl UpdateInfoTextBox => updateInfoTextBox.Value;
        public IUiControl UpdatesFileNamePicker => updatesFileNamePicker.Value;
        public IUiControl OldVersionPicker => oldVersionPicker.Value;
        public UpdaterUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine)
        {
            

        }
        public UpdaterUiModelController() { }
        /// <summary>
        /// UpdateStartAsync is async void and catches its own errors, so these handlers see
        /// failures from ClearExceptions, not from the update. IsSaveActionSuccess therefore stays
        /// true whatever the update's outcome. ShowExceptions runs on every path.
        /// </summary>
        public override async Task Save()
        {
            await Task.CompletedTask;
            try
            {
                IsSaveActionSuccess = true;
                ClearExceptions();
                UpdateStartAsync();
            }
            catch (OrmErrorHandlerException ex)
            {
                IsSaveActionSuccess = false;
                throw ex;
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
                IsSaveActionSuccess = false;
            }
            finally
            {
                ShowExceptions();
            }

        }
        private async void UpdateStartAsync()
        {
            try
            {
                await Task.CompletedTask;
                IApplicationUpdater updater = FendezoApplication.Services.GetRequiredService<IApplicationUpdater>();

                updater.Mode = DataSource.UpdateLocation;

                // Only OldVersion builds its path from the cache directory and the selected item;
                // NewVersion and File both pass UpdateFileName.
                if (DataSource.UpdateLocation == ApplicationUpdaterMode.OldVersion)
                    updater.ClientFileName = Path.Combine(OldVersionsCache.CacheDirectory, DataSource.CacheItem.Name);
                else
                    updater.ClientFileName = DataSource.UpdateFileName;

                // A failed update keeps its progress window open, with the failure in its log.
                DataTaskEventArgs args = new DataTaskEventArgs(Lang.GetString("Pakeitimai"), updater as SimpleDataTaskRunner, true) { LeaveOpenAfterException = true };
                // The updater runs inside a data task form, and its result is checked only after
                // that call returns.
                UiSystem.RunDataTaskForm(args, false);

                await Task.CompletedTask;

                // The updater decides whether the application has to close, for example so its
                // files can be replaced.
                if (updater.MustCloseApplication)
                    UiSystem.Close();
                
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }

        /// <summary>
        /// Runs without being awaited on every picker change. It shows the activity picture, loads
        /// the description for the chosen source into DataSource, and always hides the picture and
        /// refreshes the screen afterwards.
        /// </summary>
        internal async void MuitineUpdateInfoRefreshStartAsync()
        {
            try
            {
                updateInfoModel?.ShowActivity();
                if (DataSource.UpdateLocation == ApplicationUpdaterMode.NewVersion)
                {
                    IApplicationUpdater updater = FendezoApplication.Services.GetRequiredService<IApplicationUpdater>();

                    // The updater is first run in ReadServerVersion mode to fetch the server's
                    // update info. The what's-new text is then reset and reloaded before
                    // DataSource is filled.
                    updater.Mode = ApplicationUpdaterMode.ReadServerVersion;

                    await updater.RunAsync();

                    updater.UpdateDownloader.ResetWhatsNew();
                    await updater.InitializeWhatsNew(true);
                    
                    await DataSource.FillByDownloaded(updater.UpdateInfo);
                }
                else if (DataSource.UpdateLocation == ApplicationUpdaterMode.File)
                {
                    await DataSource.FillByFile(DataSource.UpdateFileName);
                }
                else if (DataSource.UpdateLocation == ApplicationUpdaterMode.OldVersion)
                {
                    // With no cached version selected, DataSource keeps its previous content.
                    if(DataSource?.CacheItem != null)
                        await DataSource.FillByFile(Path.Combine(OldVersionsCache.CacheDirectory, DataSource?.CacheItem?.Name));
                }
                else
                {
                    throw new FendezoException("Unknown source");
                }
            }
            catch (Exception ex)
            {
                // Every failure, including an unknown source, becomes DataSource content, so the
                // user sees the error in the info panel instead of a dialog.
                await DataSource.FillByException(ex);
            }
            finally
            {
                updateInfoModel?.HideActivity();
            }
            // Runs after the finally block, so Refresh sees the new DataSource with the activity
            // picture already hidden.
            UpdateScreenElements();
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            cache = new OldVersionsCache(MuitineApplication.Environment);
            cache.Initialize();
            // The default selection is the cache's own first item, while the picker lists items
            // sorted by Version.
            DataSource.CacheItem = cache.FirstOrDefault();
            IsDatabaseRowEditMode = false;
            oldVersionPicker = new Lazy<IUiControl>(() =>
            {
                List<EnumerationItem> items = new List<EnumerationItem>();
                foreach (var cacheItem in cache.OrderBy(item => item.Version))
                    items.Add(new EnumerationItem(cacheItem, sender => cacheItem.Version.ToString(3)));

                ComboBoxControl.EnumComboBoxUiModelPicker picker = new ComboBoxControl.EnumComboBoxUiModelPicker(items);
                picker.Initialize(Factory);
                picker.SetBinding(DataSource, nameof(DataSource.CacheItem));

                IUiBindableControl pickerControl = picker.GetControl() as IUiBindableControl;
                pickerControl.Width = 500;
                // Picking an older version reloads its description at once.
                pickerControl.ValueChangedEvent += new ValueChangedDelegate((args) => MuitineUpdateInfoRefreshStartAsync());
                return pickerControl;
            });

            updatesLocationPicker = new Lazy<UiModelControl>(() =>
            {
                List<EnumerationItem> items = new List<EnumerationItem>();
                items.Add(new EnumerationItem(ApplicationUpdaterMode.NewVersion, sender => Lang.GetString("Internetas")));
                items.Add(new EnumerationItem(ApplicationUpdaterMode.OldVersion, sender => Lang.GetString("AtstatytiAnkstesneVersija")));
                items.Add(new EnumerationItem(ApplicationUpdaterMode.File, sender => Lang.GetString("Failas")));

                ComboBoxControl.EnumComboBoxUiModelPicker picker = new ComboBoxControl.EnumComboBoxUiModelPicker(items);
                picker.Initialize(Factory);
                picker.SetBinding(DataSource, nameof(DataSource.UpdateLocation));
                IUiBindableControl  pickerControl = picker.GetControl() as IUiBindableControl; 
                pickerControl.ValueChangedEvent += new ValueChangedDelegate((args) => MuitineUpdateInfoRefreshStartAsync());
                pickerControl.Width = 150;
                // base.GetControl wraps the combo box with the "PakeitimuVieta" caption.
                return base.GetControl("UpdateLocationPicker", Lang.GetString("PakeitimuVieta"), pickerControl, pickerControl);
            }
            ); 
            updatesFileNamePicker = new Lazy<IUiControl>(() =>
            {
                IUiBindableControl control = Factory.UserInterface.FilePickers.FileNameTextBox;
                control.SetBinding(DataSource, nameof(DataSource.UpdateFileName));
                control.Width = 500;
                control.ValueChangedEvent += new ValueChangedDelegate((args) => MuitineUpdateInfoRefreshStartAsync());
                control.UiDockStyle = UiDockStyle.Top;

                return control;

            }
            );

            updateInfoTextBox = new Lazy<IUiControl>(() =>
            {
                // Creating the control here is what makes updateInfoModel non-null.
                updateInfoModel = new UpdateInfoUserControl(this);
                updateInfoModel.Initialize(Factory);
                IUiContainer control = updateInfoModel.GetControl() as IUiContainer;
                control.AutoSize = false;
                control.Size = new Size(760, 400);
                return control;
            }
            );
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // Reading UpdatesFileNamePicker and OldVersionPicker here forces their lazy creation,
            // so this must run after InitializeControls.
            if(DataSource.UpdateLocation == ApplicationUpdaterMode.File)
                UpdatesFileNamePicker.Visible = true;
            else
                UpdatesFileNamePicker.Visible = false;

            // The cache null check keeps the old-version picker hidden until InitializeControls
            // has built the cache.
            if (DataSource.UpdateLocation == ApplicationUpdaterMode.OldVersion &&  cache != null)
                OldVersionPicker.Visible = true;
            else
                OldVersionPicker.Visible = false;

            if (updateInfoModel != null)
                updateInfoModel.Refresh();

            UpdateFormButtons();
        }

        /// <summary>
        /// When a form is attached, its Model must be an UpdaterUiModelForm; otherwise the cast
        /// yields null and UpdateButtons throws.
        /// </summary>
        internal void UpdateFormButtons()
        {
            if(UiForm != null)
            {
                UpdaterUiModelForm updaterUiModelForm = UiForm.Model as UpdaterUiModelForm;
                updaterUiModelForm.UpdateButtons();

            }         
        }
    }//UpdaterUiModelController

    public class UpdateInfoUserControl : UiModelUserControl
    {
        UpdaterUiModelController controller;
        IUiBindableControl label;
        IUiPictureControl picture;
        IUiBindableControl whatsNew;
        
        public UpdateInfoUserControl(UpdaterUiModelController controller)
        {
            this.controller = controller;
        }
        protected override void ConfigureControl()
        {
            IUiContainer control = (IUiContainer)Control;
            control.AutoSize = false;
            label = Factory.UserInterface.TextBoxes.MultilineLabel;
            label.UiDockStyle = UiDockStyle.Top;

            picture = Factory.UserInterface.Pictures.PictureBox;
            picture.UiPictureSizeMode = UiPictureSizeMode.CenterImage;
            picture.Image = BitmapResources.ActivityIndicator;
            // Alpha 100 of 255 gives a translucent gray behind the activity image.
            picture.BackColor = Color.FromArgb(100, Color.LightGray);
            picture.UiDockStyle = UiDockStyle.Fill;

            whatsNew = Factory.UserInterface.TextBoxes.EditBox;
            whatsNew.ReadOnly = true;
            whatsNew.AutoSize = false;
            whatsNew.UiDockStyle = UiDockStyle.Fill;

            control.AddControl(whatsNew);
            control.AddControl(picture);
            control.AddControl(label);
            // The panel starts with the activity picture hidden and the label shown.
            HideActivity();
        }
        /// <summary>
        /// Valid updates show the description in black, with the what's-new box shown only when it
        /// has text. Invalid ones show it in red and clear the what's-new text. Errors are shown in
        /// a box instead of being thrown back to the caller.
        /// </summary>
        public override void Refresh()
        {
            try
            {
                label.Text = controller.DataSource.ToMultiline();
                if (controller.DataSource.IsValidUpdate)
                {
                    label.ForeColor = Color.Black;
                    whatsNew.Text = controller.DataSource.WhatsNew;

                    if (!string.IsNullOrWhiteSpace(whatsNew.Text))
                        whatsNew.Visible = true;
                    else
                        whatsNew.Visible = false;
                }
                else
                {
                    label.ForeColor = Color.Red;
                    // Emptying the text also keeps the box hidden the next time HideActivity runs.
                    whatsNew.Text = "";
                }
                controller.UpdateFormButtons();

            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }
        internal void HideActivity()
        {
            picture.Visible = false;
            label.Visible = true;
            // The what's-new box reappears only when it holds text, matching the rule in Refresh.
            if (!string.IsNullOrWhiteSpace(whatsNew.Text))
                whatsNew.Visible = true;
            else
                whatsNew.Visible = false;
        }
        internal void ShowActivity()
        {
            picture.Visible = true;
            label.Visible = false;
            whatsNew.Visible = false;
        }
        protected override IUiControl CreateControl()
        {
            return Factory.UserInterface.Containers.Panel;
        }
    }
    public class UpdaterUiModelDescriptor : UiModelDescriptor<UpdaterUiModelController>
    {
        public UpdaterUiModelDescriptor(UpdaterUiModelController controller) : base(controller)
        {
        }

        public UpdaterUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            // Layout order: a group, one row with the source, file name and old-version pickers, a
            // separator, then the info panel.
            Add(new UiModelGroupSimple(), false);
            Add(controller.UpdatesLocationPicker, false)
                .Add(controller.UpdatesFileNamePicker, false)
                .Add(controller.OldVersionPicker, false);
            Add(new UiModelGroupSeparator(), false);
            Add(controller.UpdateInfoTextBox, false);

        }
    }
}
