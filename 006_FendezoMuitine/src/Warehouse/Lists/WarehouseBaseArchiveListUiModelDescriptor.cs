/*
 * Abstract base for warehouse archive lists. It adds two ribbon panels: one shows the current
 * warehouse with a button to change it, the other shows guarantee usage with an info button. It
 * keeps both panels, and the list's create, edit and delete permissions, in step with the module's
 * current warehouse. FinalRibbonInitialize builds the controls and fills them once. After that,
 * UpdateCurrentWarehouse refreshes them on CurrentWarehouseChanged (subscribed in RegisterEvents)
 * or on a relevant data change. Every refresh is posted to the UI context, so the ribbon controls
 * must already exist when it runs.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using System;
using Fendezo.Framework.Resources;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Warehouse.Lists
{
    public abstract class WarehouseBaseArchiveListUiModelDescriptor<T> : ArchiveListUiModelDescriptor<T>, IDisposable where T : OrmEntityRow
    {
        /// <summary>
        /// Created in FinalRibbonInitialize and written by each posted refresh in
        /// UpdateCurrentWarehouse.
        /// </summary>
        private IUiBindableControl warehouseInfoTextbox;
        private IUiBindableControl guaranteeInfoTextbox;
        private IUiRibbonPanel guaranteeInfoPanel;

        public WarehouseBaseArchiveListUiModelDescriptor() : base()
        {

        }

        public WarehouseBaseArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter,
                                                     QueryTemplateCore template, Func<Customs.PPMExporter> exporterGetter = null)
            : base(formGetter, template, exporterGetter)
        {
            // Only the parameterised constructor turns off record cloning; the parameterless one
            // keeps the base setting.
            CanCloneRecord = false;
        }

        public override Core.ModuleEngine Module
        {
            get
            {
                // The null-conditional returns null instead of throwing when the environment is
                // not yet set.
                return MuitineApplication.Environment?.WarehouseModule;
            }
        }

        public override void PerformListDataLoad()
        {            
            // Passing null is enough because the override below ignores its argument and resets
            // the query engine's default filters before every load.
            DefineDefaultFilter(null);            
            base.PerformListDataLoad();
        }

        protected override void OnDataChange(DataChangeEventArgs args)
        {
            base.OnDataChange(args);
            // The sender is this rather than the module, so the refresh triggered here updates the
            // ribbon and permissions but does not reload the list.
            if (MustExecuteDataChange(args.Type, args.Identity)) UpdateCurrentWarehouse(this, new EventArgs());
        }

        public override void DefineDefaultFilter(ParametersDictionary queryParameters)
        {
            QueryEngineCore.InitializeDefaultFilters();
        }

        protected void NotifyDataChange()
        {
            // Announces a change for all four warehouse head and detail types with no identity, so
            // listeners of any of these types are told.
            var types = new Type[] { typeof(MsStorageHead), typeof(MsReleaseHead), typeof(MsStorageDetail), typeof(MsReleaseDetail) };
            foreach (var type in types)
                MuitineApplication.Environment.RegisterDataChange(type, null);
        }

        protected override void FinalRibbonInitialize(ListHeaderUserControl model)
        {
            base.FinalRibbonInitialize(model);
            // The first panel holds, in order, the host for the warehouse caption, a separator and
            // the gear button.
            var panel = Factory.UserInterface.Toolbars.RibbonPanel;
            panel.Text = Klevas.Lang.GetString("EinamasisSandelis");

            warehouseInfoTextbox = Factory.UserInterface.TextBoxes.CaptionTextBox;
            warehouseInfoTextbox.Font = new System.Drawing.Font(warehouseInfoTextbox.Font, System.Drawing.FontStyle.Bold);
            warehouseInfoTextbox.BackColor = System.Drawing.Color.Transparent;
            var warehouseNameRibbonHost = Factory.UserInterface.Toolbars.RibbonHost;
            warehouseNameRibbonHost.UiControl = warehouseInfoTextbox;

            // The handler casts the module factory to WarehouseModuleFactory and hands it the
            // caption textbox, so the change dialog can work with the same control the ribbon
            // shows.
            var changeButton = HeaderModel.GetEditButton(Fendezo.Framework.Resources.BitmapResources.Gear,
                (s, e) =>
                {
                    (MuitineApplication.Environment.WarehouseModule.Factory as Fendezo.Muitine.TraderRegister.WarehouseModuleFactory)
                                .RunChangeWarehouse(warehouseInfoTextbox);
                },
                Klevas.Lang.GetString("Pakeisti"), Klevas.Lang.GetString("Pakeisti"));

            panel.UiItems.Add(warehouseNameRibbonHost);
            panel.UiItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
            panel.UiItems.Add(changeButton);

            guaranteeInfoPanel = Factory.UserInterface.Toolbars.RibbonPanel;
            guaranteeInfoPanel.Text = Klevas.Lang.GetString("Garantija");

            guaranteeInfoTextbox = Factory.UserInterface.TextBoxes.CaptionTextBox;
            guaranteeInfoTextbox.BackColor = System.Drawing.Color.Transparent;
            var guaranteeInfoRibbonHost = Factory.UserInterface.Toolbars.RibbonHost;
            guaranteeInfoRibbonHost.UiControl = guaranteeInfoTextbox;

            // The current warehouse is read when the button is clicked, not when the ribbon is
            // built, so the info always matches the warehouse selected at that moment.
            var guaranteeInfoButton = HeaderModel.GetEditButton(Fendezo.Muitine.Resources.BitmapResources.seafarestate_new,
                (s, e) =>
                {
                    (MuitineApplication.Environment.WarehouseModule.Factory as Fendezo.Muitine.TraderRegister.WarehouseModuleFactory)
                                .RunGuaranteeInfo(MuitineApplication.Environment.WarehouseModule?.CurrentWarehouse);
                },
                "Info", "Info");

            guaranteeInfoPanel.UiItems.Add(guaranteeInfoRibbonHost);
            guaranteeInfoPanel.UiItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);
            guaranteeInfoPanel.UiItems.Add(guaranteeInfoButton);

            // The warehouse panel is added before the guarantee panel, which fixes their order on
            // the main tab.
            HeaderModel.MainTab.UiPanels.Add(panel);
            HeaderModel.MainTab.UiPanels.Add(guaranteeInfoPanel);

            // Fills both panels right after they are built; the sender is this, so no list load is
            // triggered.
            UpdateCurrentWarehouse(this, new EventArgs());
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            // The count is taken as zero both when the cache is null and when it is empty; posting
            // the warning lets form showing finish before the message box opens.
            if ((MsWarehouses.Cache?.Count ?? 0) == 0)
                UiSystem.Context.Post(_ => UiWarnBox.Show(Klevas.Lang.GetString("NoWarehousesSpecified"), "\\?\\!&Ok",
                    Klevas.Lang.GetString("Attention"), UiMessageBoxIcon.Warning), null);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // Paired with the removal in UnregisterEvents so that a closed list no longer receives
            // module events.
            MuitineApplication.Environment.WarehouseModule.CurrentWarehouseChanged += UpdateCurrentWarehouse;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            MuitineApplication.Environment.WarehouseModule.CurrentWarehouseChanged -= UpdateCurrentWarehouse;
        }

        private void UpdateCurrentWarehouse(object sender, EventArgs args)
        {
            // The work is queued on the UI context and the method returns at once, so callers on
            // any thread can use it safely for control access.
            UiSystem.Context.Post(state =>
            {
                try
                {
                    // Drawing is suspended while many ribbon properties change, and the finally
                    // block resumes it even if an exception occurs.
                    HeaderModel?.Ribbon?.SuspendDrawing();
                    // Counts as inactive when the environment, the module or the current warehouse
                    // is missing.
                    var isActive = MuitineApplication.Environment?.WarehouseModule?.CurrentWarehouse?.IsActive ?? false;

                    if (isActive)
                    {
                        warehouseInfoTextbox.Text = MuitineApplication.Environment.WarehouseModule?.CurrentWarehouse?.ToPrefix() ?? "";
                        warehouseInfoTextbox.ForeColor = System.Drawing.Color.Black;
                    }
                    else
                    {
                        // An inactive warehouse shows the inactive label and its code in red; with
                        // no warehouse the code part is empty.
                        warehouseInfoTextbox.Text = Klevas.Lang.GetString("Neaktyvus") + " " + (MuitineApplication.Environment.WarehouseModule?.CurrentWarehouse?.WarehouseCode ?? "");
                        warehouseInfoTextbox.ForeColor = System.Drawing.Color.Red;
                    }

                    // Hidden first; the panel reappears only when the current warehouse has
                    // guarantee checking on.
                    guaranteeInfoPanel.Visible = false;
                    var isGuaranteeCheck = MuitineApplication.Environment.WarehouseModule?.CurrentWarehouse?.IsGuaranteeCheck;
                    if (isGuaranteeCheck != null && isGuaranteeCheck)
                    {
                        guaranteeInfoPanel.Visible = true;
                        guaranteeInfoTextbox.Visible = true;
                        var info = MuitineApplication.Environment.WarehouseModule?.CurrentWarehouse?.GetGuaranteeInfo();
                        // Amounts show up to two decimals and drop trailing zeros, so Used 1234.5
                        // and Total 5000 read as 1234.5 and 5000.
                        guaranteeInfoTextbox.Text = $"Naudojama {info.Used:#########0.##} EUR  iš {info.Total:#########0.##} EUR";
                        // A non-blank warning turns the text red and becomes the tooltip;
                        // otherwise the colour and tooltip are reset.
                        if (string.IsNullOrWhiteSpace(info.Warning))
                        {
                            guaranteeInfoTextbox.ForeColor = System.Drawing.Color.Black;
                            guaranteeInfoTextbox.ToolTipText = "";
                        }
                        else
                        {
                            guaranteeInfoTextbox.ForeColor = System.Drawing.Color.Red;
                            guaranteeInfoTextbox.ToolTipText = info.Warning;
                        }
                    }
                    else
                    {
                        guaranteeInfoTextbox.Visible = false;
                        guaranteeInfoPanel.Visible = false;
                    }

                    // An inactive warehouse hides the actions and create buttons and blocks
                    // creating, deleting and editing records.
                    if (HeaderModel?.ActionsButton != null) HeaderModel.ActionsButton.Visible = isActive;
                    if (HeaderModel?.CreateButton != null) HeaderModel.CreateButton.Visible = isActive;
                    CanCreateNewRecord = isActive;
                    CanDeleteRecord = isActive;
                    CanEditRecord = isActive;

                    // Only a CurrentWarehouseChanged event raised by the module reloads the list,
                    // so its rows follow the newly selected warehouse.
                    if (sender is WarehouseModule) PerformListDataLoad();
                }
                finally
                {
                    HeaderModel?.Ribbon?.ResumeDrawing();
                }
            }, null);                          
        }
    }
}
