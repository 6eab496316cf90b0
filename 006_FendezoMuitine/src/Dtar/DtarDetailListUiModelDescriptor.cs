/*
 * Sets up the register list of detail rows across all shipments, limited to registered rows.
 * Creating, cloning and deleting are turned off, so rows can only be opened and edited. The header
 * carries the complex filter and the query menu. Its actions menu gets a separator, a button that
 * opens the shipment archive, and a reports menu fed by GetReportsList.
 */
using BitmapResources = Fendezo.Framework.Resources.BitmapResources;
using System;
using System.Collections.Generic;
using Fendezo.Framework;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Archive;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;
using System.Linq;
using System.Drawing;
using Fendezo.Klevas.Core.Parameters;

namespace Fendezo.Muitine.Dtar
{
    public class DtarDetailListUiModelDescriptor : DtarDetailListUiModelDescriptorBase
    {

        public DtarDetailListUiModelDescriptor() : base(new DtarDetailQuery())
        {
            CanCreateNewRecord = false;
            CanCloneRecord = false;
            CanDeleteRecord = false;
            CanDeleteRows = false;
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            QueryListHeaderUserControl model = new QueryListHeaderUserControl(QueryEngineCore, GridContents);
            model.ToolbarControls = QueryToolbarControls.ComplexFilter | QueryToolbarControls.QueryMenu;

            // The callback is assigned before Initialize is called, so it is in place while the
            // header is built.
            model.AdditionalRibbonInitialize = AdditionalRibbonInitialize;

            model.Initialize(Factory);

            return (IUiGridHeaderControl)model.GetControl();
        }


        private void AdditionalRibbonInitialize(ListHeaderUserControl model)
        {
            model.ActionsButton.UiDropDownItems.Add(Factory.UserInterface.Toolbars.RibbonSeparator);

            // The button opens the archive MDI form for DtarHead, in ArchiveMode.All, with
            // document type SIUNTOS. Its captions come from resource keys.
            var button = model.GetEditButton(BitmapResources.empty, (sender, e) => ArchiveLauncher.ShowMdiForm(ArchiveKind.DtarHead, ArchiveMode.All, MuitineDocumentType.SIUNTOS), Lang.GetString("ApskaitosRegistras"), Lang.GetString("Siuntos"), true);
            model.ActionsButton.UiDropDownItems.Add(button);
            InitializeReportsMenu(model as QueryListHeaderUserControl);
        }

        protected override List<QueryReportEngine> GetReportsList()
        {
            // Every step is null-conditional, so a missing environment, report manager or report
            // dictionary gives null rather than an empty list. The engines kept are those whose
            // TemplateType is the full name of DtarInfo or DtarHead, sorted by Title.
            return (((ApplicationEnvironmentCore)MuitineApplication.Environment)
            ?.ReportSystemManager as MuitineReportSystemManager)
            ?.ReportsList?.Values.Where(engine => Fendezo.Klevas.Core.Utilities.Utilities.InList(engine.TemplateType, typeof(DtarInfo).FullName, typeof(DtarHead).FullName))
            ?.OrderBy(item => item.Title).ToList();
        }

        public override void DefineDefaultFilter(ParametersDictionary queryParameters)
        {
            base.DefineDefaultFilter(queryParameters);
            // Adds a filter that keeps rows whose ISREGISTEREDDDDH field is YES. It sits on top of
            // whatever the base default filters hold.
            QueryEngineCore.DefaultFilters.Add(new FilterExpression(null, QueryEngineCore.Fields["ISREGISTEREDDDDH"], "YES"));
        }

        public override void PerformListDataLoad()
        {
            DefineDefaultFilter(null);
            base.PerformListDataLoad();
        }

        
    }
}
