/*
 * Describes an editable grid of produced documents (ProducedDocument rows) attached to a BD good.
 * The columns are a document picker, a number text box, an issue date and, when D321 is 1, a
 * "Visoms" flag. Editing and the import toolbar button both depend on the document head allowing
 * saves. Import shows an options dialog, runs ProducedDocumentImportEngine, appends the results to
 * the good's D44 list and refreshes the grid. A direct cell edit takes a clone of the row when it
 * starts, then passes the clone and the edited row to D44.CopyToAllCheck, which decides whether to
 * copy the change to the other rows.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Customs.Messages;
using System;
using System.Collections.Generic;
using Fendezo.Klevas.Core.Application;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Resources;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Bis
{
    public class ProducedDocumentsUiModelListDescriptor :
        BdBisListUiModelDescriptor<ProducedDocument>
    {
        /// <summary>
        /// Kept so later code can reach the document head and cast the group to BDGood.
        /// </summary>
        protected DocumentGroup document { get; }

        #region Constructors

        public ProducedDocumentsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list)
            : base(document, list)
        {
            this.document = document;
        }


        #endregion

        #region Methods

        protected override void InitializeComponent()
        {
            // Uždrausti trinimą, tik nuskaitymo ir papildymo režime
            if (!(((document.Document as BDDocument) as MuitineDocumentHead)?.CanSave ?? false))
                IsEditMode = false;

            CanCloneRecord = false;
            IsAutomaticNewRecordMode = true;
            EditType = ListEditType.Dynamic;
            this.DefineColumns();
        }

        protected virtual void DefineColumns()
        {
            // One controller, built from a fresh empty row, is shared by the picker and text box
            // cell factories. Those factories read the actual row from the cell they receive.
            var controller = this.GetController(GetNewOrmEntityRow() as ProducedDocument);

            Columns.Add(new UiListColumn(Lang.GetString("Pavad"), "IPAVADText", QueryFieldType.String, 60, false, null, cellInfo => this.GetDocumentPicker(cellInfo, controller)) { IsEditable = true, IsSortable = false });

            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), "ReferencePlain", QueryFieldType.String, 200, false, null, cellInfo => this.GetReferenceTextbox(cellInfo, controller)) { IsEditable = true, IsSortable = false });

            Columns.Add(new UiListColumn(Lang.GetString("MrnData"), "IssueDatePlain", QueryFieldType.Date, 120) { IsEditable = true, IsSortable = false });

            // The group is cast to BDGood, so a group of any other kind throws here. The MPagrNo
            // column is added only when D321 equals exactly 1.
            if (((BDGood)document).D321.Value == 1)
                Columns.Add(new UiListColumn(Lang.GetString("Visoms"), "MPagrNo", QueryFieldType.Boolean, 50, false) { IsEditable = true, IsSortable = false });

        }

        /// <summary>
        /// Binds a text box to the row's INUMER document and sets it to select its contents on
        /// entry.
        /// </summary>
        protected IUiBindableControl GetReferenceTextbox(UiGridCell cellInfo, IUiModelController controllerInterface)
        {
            var item = (cellInfo?.Row as UiGridDataRow).Data as ProducedDocument;

            ProducedDocumentsUiModelController controller = controllerInterface as ProducedDocumentsUiModelController;
            var bd = (DataSource as ProducedDocumentList).Bd;
            IDocument document = item.INUMER;

            var textbox = controller.GetDocumentTextBox(document) as IUiBindableTextBox;
            textbox.SelectOnEntry = true;
            return textbox;
        }

        IUiBindableControl GetDocumentPicker(UiGridCell cellInfo, IUiModelController controllerInterface)
        {

            var item = (cellInfo?.Row as UiGridDataRow).Data as ProducedDocument;
            ProducedDocumentsUiModelController controller = controllerInterface as ProducedDocumentsUiModelController;
            var bd = (DataSource as ProducedDocumentList).Bd;
            IDocumentWithReference document = null;
            document = item.D44IMPicker;

            // The picker is bound to the row's D44IMPicker, and the row's TypeHint is passed
            // along.
            return controller.GetDocumentPicker(document, typeHint: item.TypeHint);
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            // Papildymo arba skaitymo režime nerodyti papildomos headerio informacijos
            if (!(((document.Document as BDDocument) as MuitineDocumentHead)?.CanSave ?? false))
                return null;

            IUiGridHeaderControl toolbar = base.GetGridHeaderControl();
            // If the base class returns no toolbar, no import button is added and null is
            // returned.
            if (toolbar == null) return null;

            toolbar.AddStripButton(BitmapResources.ImportButton, (_, __) => this.ActionFromTxt(), Lang.GetString("FromTxt"));

            return toolbar;
        }

        private void ActionFromTxt()
        {
            var list = (DataSource as ProducedDocumentList);
            BDDocument head = list.Bd;
            var good = list.Good;

            ProducedDocumentImportEngine engine = new ProducedDocumentImportEngine(MuitineApplication.Environment, head);
            // If the dialog returns false, the method stops before the engine runs and the list
            // stays unchanged.
            if (!UiSystem.ShowDialog(() =>
            {

                // The dialog's controller edits engine.Options, so the engine runs with whatever
                // the user entered there.
                var controller = new BD.BisImportFromTxt.BisImportUiModelController(Factory, engine.Options);
                controller.IsEditMode = true;
                BD.BisImportFromTxt.BisImportUiModelForm dataform = new BD.BisImportFromTxt.BisImportUiModelForm();
                dataform.Initialize(controller, showMessageOnStreamerOperation: false);
                return dataform.GetControl() as IUiForm;
            }))
                return;

            // Nusirinkti rezultatus
            head.ExecuteDataTaskRunner(Klevas.LangSys.GetString("ItemImport"), engine);

            // On an engine error the list is not changed and no success message is shown.
            if (engine.IsError)
                return;

            AddResultToList(good, engine.Result);
            // The grid shows the rows added to its list once it reads the list again.
            PerformRefreshData();
            // informuoti vartotoja apie sekminga operacija
            UiWarnBox.Show(Klevas.Lang.GetString("DataSuccessfullyImported"), Klevas.Lang.GetString("DDS_CMD_OK"), Fendezo.Klevas.Lang.GetString("Attention"), UiMessageBoxIcon.Warning, false);
        }

        /// <summary>
        /// Prideda importuotus dokumentus į prekės dokumentų sąrašą. 
        /// </summary>
        /// <param name="good"></param>
        /// <param name="result"></param>
        protected virtual void AddResultToList(BDGood good,
            DocumentCollection<ProducedDocument> result)
        {
            // AddRange appends every imported document as it comes; documents already in the list
            // are not checked against it.
            good.D44.DocumentList.AddRange(result);
        }

        #region Reimplement Controller

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            // Every row gets its own controller, and each one starts in edit mode.
            var controller = new ProducedDocumentsUiModelController(Factory, dataRow as ProducedDocument);
            controller.IsEditMode = true;

            return controller;
        }

        #endregion

        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            // New rows are created for the same Document as the list.
            return new ProducedDocument(Document);
        }

        #region Copy

        /// <summary>
        /// Prieš redagavimą nusikopijuoja objektą į kopiją. data objekte yra redaguose ir po redagavimo su data ir copy palyginama, ar kopijuoti duomenis į kitus įrašus.
        /// </summary>
        protected ProducedDocument CopyBeforeEdit { get; private set; } = null;

        protected override void OnCellDirectEditStarted(UiGridCell item)
        {
            //  Prieš redagavimą nusikopijuojame duomenis į kopiją, kad palyginti ar baigus redagavimą
            // kopijuoti vartojo pasirinktus duomenis į kitus langelius ar ne.
            CopyBeforeEdit = ((((item.Row as UiGridDataRow).Data as ProducedDocument) as OrmEntityRowCore).Clone() as ProducedDocument);

            base.OnCellDirectEditStarted(item);
        }

        protected override void OnCellDirectEdit(UiGridCell item)
        {


            base.OnCellDirectEdit(item);

            // The comparison uses the row as it stands after the base edit handling. If the list
            // or its good is null, the copy check is skipped.
            var currentCurgo = (item.Row as UiGridDataRow).Data as ProducedDocument;

            (DataSource as ProducedDocumentList)?.Good?
                .D44.CopyToAllCheck(CopyBeforeEdit, currentCurgo);

            // Resetting the snapshot keeps a later edit from being compared against values from
            // this one.
            CopyBeforeEdit = null;
        }


        #endregion
        #endregion
    }
}
