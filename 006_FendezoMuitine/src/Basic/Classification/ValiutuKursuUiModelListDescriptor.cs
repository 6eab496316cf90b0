/*
 * List descriptor over ValiutuKursaiQuery that turns off creating, editing, cloning and deleting
 * records and has no filter control. Rates are changed by editing grid cells: OnCellDirectEdit
 * writes a KURSASEUR value into the row's valiuta entity and saves it at once. The header's
 * actions dropdown is emptied, and a download button is added to the edit panel. It runs the
 * classification updates runner in a data task form and then refreshes the list.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Resources;
using System;
using System.Data;
using System.Text;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ValiutuKursuUiModelListDescriptor : MuitineUiModelListDescriptor
    {
        public ValiutuKursuUiModelListDescriptor():base(new ValiutuKursaiQuery())
        {
            HasTemporaryItem = true;
            CanCloneRecord = false;
            CanEditRecord = false;
            CanCreateNewRecord = false;
            CanDeleteRecord = false;
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var headerControl = new QueryListHeaderUserControl(QueryEngineCore, GridContents);
            headerControl.ToolbarControls = QueryToolbarControls.Print | QueryToolbarControls.ActionsButton;
            headerControl.Initialize(Factory);
            // Runs during header setup. It empties the actions dropdown and puts the download
            // button first in the edit panel.
            headerControl.AdditionalRibbonInitialize = (item) =>
            {
                headerControl.ActionsButton.UiDropDownItems.Clear();
                var header = item as QueryListHeaderUserControl;
                var button = header.GetEditButton(BitmapResources.InternetLarge, (sender,e) => UpdateRates(),
                    Lang.GetString("Atsiusti"), Lang.GetString("AtnaujintiKursus"));
                headerControl.EditPanel.UiItems.Insert(0, button);
            };
            var headerControlUi = (IUiGridHeaderControl)headerControl.GetControl();
            return headerControlUi;

        }

        /// <summary>
        /// The first delegate does nothing. The second builds the task args around a
        /// ClassificationUpdatesRunner, and the third shows the data task form and then refreshes
        /// the list.
        /// </summary>
        private void UpdateRates()
        {
            UiSystem.ExecuteAsync<DataTaskEventArgs>(() => { }, () => {
                var runner = new Core.Application.Updater.ClassificationUpdatesRunner(Core.Application.MuitineApplication.Environment);
                var args = new DataTaskEventArgs(Lang.GetString("Pakeitimai"), runner, false);
                return args;
                }, (args) => {
                  UiSystem.RunDataTaskForm(args, true);
                  this.PerformRefreshData();
        });

        }

        protected override IUiGridHeaderControl GetGridFilterControl()
        {
            return null;
        }

        protected override UiGridBaseContents GetGridContentsObject()
        {
            var res = base.GetGridContentsObject();
            // Selecting a row does not also select its first editable cell.
            res.IgnoreFirstEditableCellSelect = true;
            return res;
        }

        /// <summary>
        /// Rows without a UiGridDataRow or DataRow behind them are ignored. The entity is set to
        /// rate edit mode before saving. Only the KURSASEUR column copies its value, for example a
        /// cell value of 1.0850 becomes kursaseur 1.0850. Edits in other columns still save the
        /// row. Afterwards only this row is refreshed in the grid.
        /// </summary>
        protected override void OnCellDirectEdit(UiGridCell item)
        {
            var row = item.Row as UiGridDataRow;
            if (row == null) return;
            var dataRow = row.Data as DataRow;
            if (dataRow == null) return;
            var data = GetOrmEntityRow(dataRow) as valiuta;
            data.IsRateEditMode = true;
            if (item.Column.DataSource == "KURSASEUR")
            {
                data.kursaseur = Convert.ToDecimal(item.CellValue);
            }
            data.Save();
            GridContents.IsAllRowsChangedOnLoad = false;
            GridContents.UpdateRow(dataRow, true);
        }
    }

}
