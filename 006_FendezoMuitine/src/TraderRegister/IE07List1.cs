/*
 * Builds the trader-module archive list for ie07_1 records, plus a preview layout for the IE07
 * controller. The list descriptor keys rows by record number and rebuilds the ribbon. It empties
 * the exchange drop-down, inserts a panel whose refresh button starts an EMV communicator task,
 * and adds action items for EMV messages and external orders, each gated on authorized trader mode
 * and its own module being active. When a data change carries an EmvSystemCommunicatorResult, a
 * background task loads the ie07_1 rows whose cmrn matches the updated references, and the grid is
 * then refreshed or patched on the UI thread. Reports come from three template types, merged and
 * sorted by title.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Attributes;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Muitine.Customs.Module;
using Fendezo.Muitine.Emv;
using Fendezo.Muitine.ExternalOrder;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.TraderRegister.IE07;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Framework.Resources;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Reports;

namespace Fendezo.Muitine.TraderRegister
{
    public class IE07ListUiModelDescriptor : ArchiveListUiModelDescriptor<IE07.ie07_1>
    {
        public IE07ListUiModelDescriptor()
        {
        }

        public IE07ListUiModelDescriptor(Func<Muitine.Core.Document.MuitineDocumentEditArgs, Klevas.Core.Controls.UiModelForm> formGetter) : base(formGetter)
        {
        }

        public override Muitine.Core.ModuleEngine Module => Core.Application.MuitineApplication.Environment?.TraderModule;

        protected override MuitineDocumentType DocumentType => MuitineDocumentType.IE07;

        public override void Initialize(Factory factory)
        {
            // Assigned ahead of base.Initialize; moving it after that call would leave the base
            // initialization running with the previous value.
            PrimaryKeyByRecordNumber = true;

            base.Initialize(factory);
        }

        protected override void AdditionalRibbonInitialize(ListHeaderUserControl model)
        {
            base.AdditionalRibbonInitialize(model);

            // Runs after the base ribbon setup, so any items the base put under the exchange
            // button are removed too.
            model.ExchangeButton.UiDropDownItems.Clear();
            // The menu helpers expect the header to be a QueryListHeaderUserControl; for any other
            // header the as-cast hands them null.
            InitializeRefreshMenu(model as QueryListHeaderUserControl);
            InitializeReportsMenu(model as QueryListHeaderUserControl);
            InitializeActionsMenu(model as QueryListHeaderUserControl);
        }

        private void InitializeRefreshMenu(QueryListHeaderUserControl model)
        {
            IUiRibbonPanel rlPanel = base.Factory.UserInterface.Toolbars.RibbonPanel;
            rlPanel.Text = Lang.GetString("MdasNtks");

            // Index 1 places the new panel second on the main tab, after whatever panel sits at
            // index 0.
            model.MainTab.UiPanels.Insert(1, rlPanel);

            Bitmap mdassis = Muitine.Resources.BitmapResources.mdassis;
            // White pixels of the icon are made transparent before it goes on the button.
            mdassis.MakeTransparent(Color.White);

            IUiRibbonButton renew = model.GetEditButton(mdassis, (sender, e) => UpdateStatus(), Lang.GetString("CRM_CMD_FRMDESKTOP_ATNAUJINTI"), Lang.GetString("CRM_CMD_FRMDESKTOP_ATNAUJINTI"), false);
            rlPanel.UiItems.Add(renew);
        }

        private void InitializeActionsMenu(QueryListHeaderUserControl model)
        {
            IUiRibbonItem flSeparator = base.Factory.UserInterface.Toolbars.RibbonSeparator;
            model.ActionsButton.UiDropDownItems.Add(flSeparator);

            // The two action items are checked independently, so neither, either or both can
            // appear; the leading separator is added in every case.
            if (Core.Application.MuitineApplication.Environment.IsAuthorizedTraderMode && Core.Application.MuitineApplication.Environment.EmvModule.IsActive)
            {
                IUiRibbonButton fl = model.GetEditButton(Framework.Resources.BitmapResources.empty, (sender, e) => RunEmvList(), Lang.GetString("MdasPranesimai"), Lang.GetString("MdasPranesimai"), true);
                model.ActionsButton.UiDropDownItems.Add(fl);
            }

            if (Core.Application.MuitineApplication.Environment.IsAuthorizedTraderMode && Core.Application.MuitineApplication.Environment.ExternalOrderModule.IsActive)
            {
                IUiRibbonButton fl = model.GetEditButton(Framework.Resources.BitmapResources.empty, (sender, e) => RunExternalOrder(), Lang.GetString("CCCloud"), Lang.GetString("CCCloud"), true);
                // This second separator is added only together with the external-order item,
                // separating it from the entries above.
                model.ActionsButton.UiDropDownItems.Add(base.Factory.UserInterface.Toolbars.RibbonSeparator);
                model.ActionsButton.UiDropDownItems.Add(fl);
            }
        }

        /// <summary>
        /// Every operation type, including Add and Edit, is collected as a View request, so
        /// identities always resolve the way viewing does.
        /// </summary>
        protected override List<object> GetIdentities(UiGridEditOperationType uiGridEditOperationType, object data) => base.GetIdentities(UiGridEditOperationType.View, data);

        /// <summary>
        /// Relies on the external-order module's factory being an ExternalOrderModuleFactory; the
        /// as-cast yields null otherwise.
        /// </summary>
        private void RunExternalOrder() => (Core.Application.MuitineApplication.Environment.ExternalOrderModule.Factory as ExternalOrderModuleFactory).ShowExternalOrderForm();

        private void RunEmvList()
        {
            (Core.Application.MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory).ShowMdiForm(() => new Mdas.Messages.MdasListUiModelForm<TraderLog>());
        }

        private void UpdateStatus()
        {
            var factory = Core.Application.MuitineApplication.Environment.CustomsModule.Factory as CustomsModuleFactory;
            // Starts the communicator as if called from the settings form, in UpdateUserData mode,
            // with document type ie13.
            factory.RunEmvSystemCommunicatorTask(EmvSystemCommunicatorCaller.SettingsForm, TraderApplicationMode.UpdateUserData, null, null, null, null, null, true, MuitineDocumentType.ie13);
        }

        protected override void OnDataChange(DataChangeEventArgs args)
        {
            // Only TraderLog changes, or changes MustExecuteDataChange accepts for this type and
            // identity, go further; all others are ignored.
            if (args.Type != typeof(TraderLog) && !MustExecuteDataChange(args.Type, args.Identity)) return;
            var communicatorResult = args.IdentityObject as EmvSystemCommunicatorResult;
            // Changes whose identity object is not a communicator result take the base path
            // instead.
            if (communicatorResult != null)
            {
                // The database query runs on the task manager, off the UI thread; grid work is
                // posted back through UiSystem.StartNew.
                Core.Application.MuitineApplication.Environment.TaskManager.StartNew(delegate
                {
                    IEnumerable<ie07_1> updatedRecords = null;
                    if (communicatorResult.LastUpdated != null)
                    {
                        // Trimming makes padded references match cmrn, e.g. "ABC  " is queried as
                        // "ABC".
                        var references = communicatorResult.LastUpdated.Select(item => item.cmrnnum.Trim()).ToList();
                        // An empty reference list skips the query and leaves updatedRecords null.
                        if (references.Count > 0) updatedRecords = new Core.Orm.OrmEntityRow().GetList<ie07_1>(Core.Application.MuitineApplication.Environment, new Expression().In(nameof(ie07_1.cmrn), references));
                    }

                    // Interactive changes reload the whole grid; otherwise only the fetched rows
                    // are updated, and nothing happens when none were fetched.
                    if (args.IsInteractive) UiSystem.StartNew(() => PerformRefreshData());
                    else UiSystem.StartNew(delegate
                        {
                            if (updatedRecords != null) GridContents.PerformUpdateValues(updatedRecords, true);
                        });
                });
            }
            else { base.OnDataChange(args); }
        }

        protected override List<QueryReportEngine> GetReportsList()
        {
            List<QueryReportEngine> result = new List<QueryReportEngine>();

            // If the report manager is not a MuitineReportSystemManager, the result stays empty.
            if (Core.Application.MuitineApplication.Environment.ReportSystemManager is MuitineReportSystemManager rsm)
            {
                var ie07_1_Reports = rsm.ReportsList.Values.Where(engine => engine.TemplateType == typeof(IE07.ie07_1).FullName);
                var ie07_2_Reports = rsm.ReportsList.Values.Where(engine => engine.TemplateType == typeof(IE07.ie07_2).FullName);
                var authTraderReports = rsm.ReportsList.Values.Where(engine => engine.TemplateType == typeof(IE07.authtrader).FullName);

                result.AddRange(ie07_1_Reports);
                result.AddRange(ie07_2_Reports);
                result.AddRange(authTraderReports);
            }

            // Sorting by title discards group order: a report titled "A" from authtrader is listed
            // before "B" from ie07_1.
            return result.OrderBy(item => item.Title).ToList();
        }

        protected override IUiGridHeaderControl GetPickerHeaderControl()
        {
            QueryListHeaderUserControl header = new QueryListHeaderUserControl(this.QueryEngineCore, this.GridContents);
            // The picker header toolbar is limited to the New, Localization, Save and Delete
            // flags.
            header.ToolbarControls = (QueryToolbarControls)(QueryToolbarControls.New | QueryToolbarControls.Localization | QueryToolbarControls.Save | QueryToolbarControls.Delete);
            header.Initialize(this.Factory);
            return (IUiGridHeaderControl)header.GetControl();
        }

        protected override OrmEntityRowCore GetOrmEntityRow(UiGridEditOperationType uiGridEditOperationType, object data, AdditionalValuesSetDelegate setAdditionalValuesFunction)
        {
            // Add creates a fresh ie07_1 record in Document mode instead of loading one; every
            // other operation uses the base lookup and casts the result to ie07_1.
            if (uiGridEditOperationType == UiGridEditOperationType.Add)
                return OrmEntityRowCore.CreateRecord<ie07_1>(Core.Application.MuitineApplication.Environment, null, DocumentEngineMode.Document, null);
            else
                return (TraderRegister.IE07.ie07_1)base.GetOrmEntityRow(uiGridEditOperationType, data, setAdditionalValuesFunction);
        }
    }

    /// <summary>
    /// Preview layout made of one resizable custom group that wraps the controller's
    /// BaseInfoContainer.
    /// </summary>
    public class IE07UiModelPreviewDescriptor : UiModelDescriptor<IE07.IE07UiModelController>
    {
        public IE07UiModelPreviewDescriptor(Muitine.TraderRegister.IE07.IE07UiModelController controller) : base(controller)
        {
        }

        public IE07UiModelPreviewDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.Add(new UiModelGroupCustom(controller.BaseInfoContainer) { Resizable = true });
        }
    }
}
