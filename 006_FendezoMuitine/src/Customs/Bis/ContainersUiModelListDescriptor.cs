/*
 * Shows a good's containers as an in-place edited grid with a single container number column. It
 * also adds a toolbar button for a text import. The import first asks for options in a modal
 * dialog. It then runs ContainerImportEngine as a data task on the BD head document. If that
 * succeeds, the result is appended to the good's D31 container list, the grid is refreshed and a
 * message is shown. Closing the list reloads its data before the base close runs.
 */
using BitmapResources = Fendezo.Framework.Resources.BitmapResources;
using Fendezo.Framework.Resources;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.BisImportFromTxt;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.Bis;
using Fendezo.Muitine.Resources;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

namespace Fendezo.Muitine.Customs.Bis
{
    public class ContainersUiModelListDescriptor : BdBisListUiModelDescriptor<Container>
    {
        public ContainersUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list, null)
        {
        }

        protected override void InitializeComponent()
        {

            EditType = ListEditType.CellsEditable;

            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), nameof(Container.ContainerNumber), QueryFieldType.ReferenceEntry, 250));
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var ret = base.GetGridHeaderControl();

            // If the base returns no header control, ret is null and no import button is added.
            ret?.AddStripButton(BitmapResources.ImportButton, (sender, e) => ActionFromTxt(), Lang.GetString("FromTxt"));

            return ret;
        }
        /// <summary>
        /// Derived descriptors can override this to place imported containers elsewhere; by default
        /// they are appended to good.D31.ContainersList.
        /// </summary>
        protected virtual void AddResultToList(BDGood good, DocumentCollection<Container> result)
        {
            good.D31.ContainersList.AddRange(result);
        }
        private void ActionFromTxt()
        {
            // DataSource must be a BdGoodList<Container>. The BD document passed to the engine and
            // the good that receives the result both come from it.
            var bd = ((BdGoodList<Container>)DataSource).Bd;
            var group = ((BdGoodList<Container>)DataSource).Good;
            ContainerImportEngine engine = new ContainerImportEngine(MuitineApplication.Environment, bd);
            // Any dialog result other than OK ends the action before the engine runs.
            if (UiSystem.ShowDialog(() =>
            {
                BisImportUiModelController controller = new BisImportUiModelController(Factory, engine.Options);
                controller.IsEditMode = true;

                BisImportUiModelForm modelForm = new BisImportUiModelForm();
                modelForm.Initialize(controller, false);

                return modelForm.GetControl() as IUiForm;

            }) != DialogResult.OK)
                return;

            (bd as MuitineDocumentHead).ExecuteDataTaskRunner(LangSys.GetString("ItemImport"), engine);
            // When the engine reports an error, nothing is added to the list and no message is
            // shown.
            if (engine.IsError)
                return;

            AddResultToList(group, engine.Result);
            // The grid shows the rows added to its list once it reads the list again.
            PerformRefreshData();
            UiWarnBox.Show(Lang.GetString("DataSuccessfullyImported"), Lang.GetString("DDS_CMD_OK"), Lang.GetString("Attention"), UiMessageBoxIcon.Warning);


        }

        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            return new Container(Document);
        }


        /// <summary>
        /// The list data is reloaded first, then the base close logic runs.
        /// </summary>
        public override void OnCloseAction()
        {
            this.PerformListDataLoad();
            base.OnCloseAction();
        }
    }
}
