/*
 * Shows the vehicle identity rows of a BD header in a one-column grid that is edited inline. If
 * the list belongs to a BD document, the grid header gets two buttons: one imports rows from a
 * text file through an options dialog and a VehicleImportEngine, and the other copies the rows of
 * the D21 list. AddResultToList, ActionFrom18or21 and FromTxtBtnCaption are virtual, so a derived
 * descriptor can change the target list and the button caption. The name sent to the import is
 * "D21" when this object is a D21UiModelListDescriptor.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using System.Collections;
using Fendezo.Framework.Resources;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using System.Windows.Forms;
using Fendezo.Muitine.Customs.BD.BisImportFromTxt;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.Bd.Bnd13;

namespace Fendezo.Muitine.Customs.Bd
{
    public class D18UiModelListDescriptor : BdHeaderListUiModelDescriptor<IdentityCrossingBorderListItem>
    {
        private string columnCaption = "";

        public D18UiModelListDescriptor(DocumentGroup document, IOrmActionCollection list, string columnCaption = "") : base(document, list)
        {
            // A null, empty or whitespace caption falls back to the localized "VehiclesNumbers"
            // text.
            this.columnCaption = string.IsNullOrWhiteSpace(columnCaption) ? Lang.GetString("VehiclesNumbers") : columnCaption;
        }

        protected override void InitializeComponent()
        {
            EditType = ListEditType.Inline;
            Columns.Add(new UiListColumn(columnCaption, "Name", QueryFieldType.String, 250) { IsEditable = true, IsSortable = false });
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            IUiGridHeaderControl result = base.GetGridHeaderControl();
            // The data source is cast through object to the BD header list; both buttons are added
            // only when that list has a BD document.
            if (((BdHeaderList<IdentityCrossingBorderListItem>)(object)DataSource).Bd != null)
            {
                result?.AddStripButton(BitmapResources.ImportButton, (sender, e) => ActionFromTxt(), Lang.GetString("FromTxt"));
                // After the copy, the grid is refreshed so the added rows show.
                result?.AddStripButton(BitmapResources.DataExchange, (sender, e) => { ActionFrom18or21(); PerformRefreshData(); }, FromTxtBtnCaption);
            }
            return result;
        }

        private void ActionFromTxt()
        {
            BDDocument bd = ((BdHeaderList<IdentityCrossingBorderListItem>)(object)DataSource).Bd;
            VehicleImportEngine engine = new VehicleImportEngine(MuitineApplication.Environment, bd);
            engine.Options.ListName = this is D21UiModelListDescriptor ? "D21" : "D18";

            // The import goes ahead only if the options dialog closes with OK; any other result
            // ends the action and nothing is imported.
            if (UiSystem.ShowDialog(() =>
            {
                BisImportUiModelController importController = new BisImportUiModelController(Factory, engine.Options);
                importController.IsEditMode = true;
                BisImportUiModelForm form = new BisImportUiModelForm();
                form.Initialize(importController, false);
                return form.GetControl() as IUiForm;
            }) != DialogResult.OK) return;

            // The engine runs as a data task of the document; if it reports an error, nothing is
            // added and no message is shown.
            bd.ExecuteDataTaskRunner(LangSys.GetString("ItemImport"), engine);
            if (engine.IsError) return;

            AddResultToList(bd, engine.Result);
            // The grid shows the rows added to its list once it reads the list again.
            PerformRefreshData();
            UiWarnBox.Show(Lang.GetString("DataSuccessfullyImported"), Lang.GetString("DDS_CMD_OK"), Lang.GetString("Attention"), UiMessageBoxIcon.Warning, false);
        }

        /// <summary>
        /// Appends the imported rows to the header's D18 list, not to the grid's data source, with
        /// drawing of the control suspended during the append.
        /// </summary>
        protected virtual void AddResultToList(BDDocument bd, DocumentCollection<IdentityCrossingBorderListItem> result)
        {            
            Control.SuspendDrawing();
            bd.Header.D18.D18List.AddRange(result);            
            Control.ResumeDrawing();
        }

        public virtual string FromTxtBtnCaption => Lang.GetString("FromL21List");

        /// <summary>
        /// Passes each item of the D21 list to the Add of this grid's data source, as the same item
        /// objects.
        /// </summary>
        public virtual void ActionFrom18or21()
        {
            (Document.Document as BDDocument).Header.D21.D21List.ForEach(it => ((IList)DataSource).Add(it));
        }

        /// <summary>
        /// New rows are created for the document of this descriptor.
        /// </summary>
        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new IdentityCrossingBorderListItem(Document);
        }
    }
}
