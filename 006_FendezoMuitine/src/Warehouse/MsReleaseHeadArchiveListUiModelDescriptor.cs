/*
 * Drives the archive list of MsReleaseHead documents: the constructor hands a form getter,
 * MsReleaseHeadQuery and an exporter factory to the base and turns off record cloning. The ribbon
 * gets an action that passes the selected release to the warehouse factory, plus a reports menu,
 * and the create menu gains an SVS entry when that module is active. Clicking a REFERENCERHSH link
 * opens the related document in view mode, and deletions end with a data change notice.
 */
using Fendezo.Framework.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Core.Reports;
using Fendezo.Muitine.Core.Reports.QueryReport;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Warehouse.Lists;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Ev.f sąrašo descriptorius
    /// </summary>
    public class MsReleaseHeadArchiveListUiModelDescriptor : WarehouseBaseArchiveListUiModelDescriptor<MsReleaseHead>
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public MsReleaseHeadArchiveListUiModelDescriptor()
        {
        }
        public MsReleaseHeadArchiveListUiModelDescriptor(Func<MuitineDocumentEditArgs, UiModelForm> formGetter)
            : base(formGetter, new MsReleaseHeadQuery(), () => new MsReleaseHeadPPMExporter())
        {
            CanCloneRecord = false;
        }

        #region members

        /// <summary>
        /// Returns true for every row.
        /// </summary>
        public override bool MustExecuteDataChangeByRowData(OrmEntityRowCore row)
        {
            return true;
        }

        protected override bool IsPmfExportEnabled
        {
            get { return false; }
        }

        public override DocumentPrintArgsBase GetPrintArgs(IEnumerable<string> idList)
        {
            // Copies the ids into a list before building release-head print arguments from them.
            return MsReleaseHeadDocumentPrintArgs.FromList(idList.ToList());
        }
        #endregion

        protected override MuitineDocumentType DocumentType
        {
            get { return MuitineDocumentType.VZM; }
        }

        protected override void InitializeComponent() { }

        protected override void AdditionalRibbonInitialize(ListHeaderUserControl model)
        {
            base.AdditionalRibbonInitialize(model);
            // The same localised string serves as both text arguments, and a click runs
            // MakeLb20ByWarehouseRelease on the current selection.
            IUiRibbonButton editButton = model.GetEditButton(BitmapResources.empty, new EventHandler((sender, e) => MakeLb20ByWarehouseRelease()), Lang.GetString("BalansavimoPranesimasPagalVaztarasti"), Lang.GetString("BalansavimoPranesimasPagalVaztarasti"), true);
            model.ActionsButton.UiDropDownItems.Add(editButton);
            InitializeReportsMenu(model as QueryListHeaderUserControl);
        }

        /// <summary>
        /// Matching engines are ordered by Title; the null-conditional before OrderBy carries a
        /// null result through instead of throwing.
        /// </summary>
        protected override List<QueryReportEngine> GetReportsList()
        {
            // The report list is filtered by the release-head template type;
            // returns null when the report manager or its list is missing.
            return ((MuitineApplication.Environment.ReportSystemManager as MuitineReportSystemManager)?.ReportsList?.Values?.Where(engine => engine.TemplateType.InList(typeof(MsReleaseHead).FullName)))
                ?.OrderBy(item => item.Title)
                .ToList()
                ;
        }

        /// <summary>
        /// Takes the selected grid row and maps it to an MsReleaseHead; with no selection, no data
        /// row or another entity type the method returns without doing anything.
        /// </summary>
        public void MakeLb20ByWarehouseRelease()
        {
            MsReleaseHead msReleaseHead = GetOrmEntityRow(GridContents?.SelectedRow?.Data as DataRow) as MsReleaseHead;
            if (msReleaseHead == null) return;

            MuitineApplication.Environment.WarehouseModule.Factory.MakeLb20ByWarehouseRelease(msReleaseHead);
        }

        protected override void OnLinkClick(UiGridCell cell)
        {
            // Only the REFERENCERHSH column is handled; link clicks in other columns do nothing.
            if (cell.Column.DataSource.Equals("REFERENCERHSH"))
                OpenStorageConsignment(cell);
        }

        /// <summary>
        /// Atidaro susijusią prekių partiją (žiūr. "db -> MsReleaseHead -> Reference Field" su big comment)
        /// </summary>
        /// <param name="cell"></param>
        private void OpenStorageConsignment(UiGridCell cell)
        {
            // The clicked column's link field names where the target id lives, and its value in
            // the clicked row becomes the document identity; a missing column, row or an empty
            // value skips the open.
            var field = (cell?.Column as ColumnItem)?.Field?.GetLinkField();
            var row = (cell?.Row as UiGridDataRow)?.Data as DataRow;
            var idValue = field?.GetValue(row) as string;
            if (!string.IsNullOrEmpty(idValue))
            {
                // The related record is opened as a KRV document from the trader archive in View
                // mode.
                var args = new MuitineDocumentEditArgs
                {
                    DocumentKind = MuitineDocumentType.KRV,
                    DocumentLocation = MuitineDocumentLocation.TraderArchive,
                    Identity = idValue,
                    Mode = DocumentEngineMode.View,
                };
                MuitineDocumentCollectionUiModelForm.OpenOrActivate(args);
            }
        }

        protected override void AfterDeleteSelectedRecords()
        {
            base.AfterDeleteSelectedRecords();
            // Runs after the base deletion handling so listeners are told the data changed.
            NotifyDataChange();
        }

        /// <summary>
        /// Jei yra aktyvus SVS modulis - įjungia mygtuką "Pagal SVS" tvarkyt.dok. "pridėti".
        /// </summary>
        /// <param name="headerModel"></param>
        protected override void AddCreateItems(QueryListHeaderUserControl headerModel)
        {
            base.AddCreateItems(headerModel);
            if (MuitineApplication.Environment.SVSModule.IsActive)
            {
                // The SVS entry creates a new document of type VZM, the same type this list's
                // DocumentType reports.
                IUiRibbonButton newButtonBySVS = headerModel.GetDropDownItemButton(null, new EventHandler((sender, e) => NewBySvs(MuitineDocumentType.VZM)), Lang.GetString("PagalSVS"), "", true);
                headerModel.CreateButton.UiDropDownItems.Add(newButtonBySVS);
            }
        }
    }
}
