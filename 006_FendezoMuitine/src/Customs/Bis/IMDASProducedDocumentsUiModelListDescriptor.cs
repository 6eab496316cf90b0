/*
 * Builds the grid columns for a goods item's produced-document list and keeps each row's D44
 * destination in step with direct edits. The name picker and reference text box columns draw their
 * cell controls from one controller created in DefineColumns, and an extra boolean column is added
 * only when the goods item's D321 equals 1. Each direct edit runs in two steps: when the edit
 * starts, the row's IPAVAD code is recorded; when it ends, that code is compared with the new one
 * and the static LastD44Destination on IMDASProducedDocumentsUiModelController is read. That
 * static is reset to Invalid every time it is read, so each recorded destination is applied at
 * most once.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.iMDASclassification;

namespace Fendezo.Muitine.Customs.Bis
{
    public class IMDASProducedDocumentsUiModelListDescriptor : ProducedDocumentsUiModelListDescriptor
    {
        /// <summary>
        /// Holds the controller most recently returned by GetController; it is replaced on every
        /// call.
        /// </summary>
        IMDASProducedDocumentsUiModelController lastController = null;
        /// <summary>
        /// IPAVAD code of the row as it was when the current direct edit started; null when the
        /// pre-edit copy is not a BDGoodListItem or has no code.
        /// </summary>
        private string codeBeforeEdit = null;

        public IMDASProducedDocumentsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list)
            : base(document, list)
        {
        }

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var controller = new IMDASProducedDocumentsUiModelController(Factory, dataRow as ProducedDocument);

            controller.IsEditMode = true;

            lastController = controller;

            return controller;
        }

        protected override void DefineColumns()
        {
            // One controller, built for a fresh empty row, serves the cell-control callbacks of
            // both custom columns below.
            var controller = GetController(GetNewOrmEntityRow() as ProducedDocument);

            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Pavad"), "IPAVADText", QueryFieldType.String, 60
                , false, null, cellInfo => GetDocumentPicker(cellInfo, controller))
            { IsEditable = true, IsSortable = false });

            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Numeris"), "ReferencePlain", QueryFieldType.String, 200
                , false, null, cellInfo => GetReferenceTextbox(cellInfo, controller))
            { IsEditable = true, IsSortable = false });

            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("MrnData"), "IssueDatePlain", QueryFieldType.Date, 100) { IsEditable = true, IsSortable = false });

            if ((this.document as BDGood).D321.Value == 1)
            {
                BDDocument bd = (this.DataSource as ProducedDocumentList)?.Bd;
                // Chooses the caption resource key: SiuntosLygmuo for a clearance-kind
                // declaration, and Visoms otherwise, including when the data source has no
                // declaration.
                string label = bd != null && bd.BdKind == Messages.CustomsDocumentKind.Clearence ? "SiuntosLygmuo" : "Visoms";
                
                Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString(label), "MPagrNo", QueryFieldType.Boolean, 100, false) { IsEditable = true, IsSortable = false });
            }

            Columns.Add(new UiListColumn(Fendezo.Klevas.Lang.GetString("Sarasas"), "IMDASD44DestinationPlain", QueryFieldType.String, 150, false, null, cellInfo => Factory.UserInterface.TextBoxes.ViewTextBox) { IsReadOnly = true, IsEditable = false, IsSortable = false });
        }

        private IUiBindableControl GetDocumentPicker(UiGridCell cellInfo, IUiModelController controllerInterface)
        {
            Fendezo.Muitine.Customs.BD.Goods.ProducedDocument doc = (cellInfo?.Row as UiGridDataRow)?.Data as Fendezo.Muitine.Customs.BD.Goods.ProducedDocument;
            ProducedDocumentsUiModelController controller = controllerInterface as ProducedDocumentsUiModelController;
            BDDocument bd = ((ProducedDocumentList)this.DataSource).Bd;

            IDocumentWithReference pickerField = null;
            
            pickerField = doc.D44IMDASPicker;

            // The lambda gives the picker an IMDAS descriptor tied to this list's declaration.
            return controller.GetDocumentPicker(pickerField, 0, 0, null, null, false, (field, controlGetter, sourceGetter) => new Fendezo.Muitine.Basic.Classification.IMDASProducedDocumentsUiModelPickerDescriptor(bd, field, controlGetter, sourceGetter));
        }

        protected override void OnCellDirectEditStarted(UiGridCell item)
        {
            base.OnCellDirectEditStarted(item);

            // Reads from the pre-edit copy so that TryUpdateDestination can compare the old code
            // with the edited row.
            codeBeforeEdit = (this.CopyBeforeEdit as BDGoodListItem)?.IPAVAD?.Value;
        }

        protected override void OnCellDirectEditEnded(UiGridCell item)
        {
            base.OnCellDirectEditEnded(item);

            TryUpdateDestination(item);
        }

        private void TryUpdateDestination(UiGridCell item)
        {
            Fendezo.Muitine.Customs.BD.Goods.ProducedDocument edited = ((item.Row as UiGridDataRow)?.Data as Fendezo.Muitine.Customs.BD.Goods.ProducedDocument);
            // True when the IPAVAD code changed during the edit; two nulls count as unchanged.
            bool cont = codeBeforeEdit != (edited as BDGoodListItem)?.IPAVAD?.Value;
            IMDASD44Destination newDest = IMDASProducedDocumentsUiModelController.LastD44Destination;
            IMDASProducedDocumentsUiModelController.LastD44Destination = IMDASD44Destination.Invalid;

            // Example: the code changes from one value to another, the row already had a
            // destination, and the picker recorded none, so the stale destination is cleared to
            // Invalid.
            if (cont && edited.CustomIMDASD44Destination != IMDASD44Destination.Invalid && newDest == IMDASD44Destination.Invalid)
            {
                edited.CustomIMDASD44Destination = IMDASD44Destination.Invalid;

                UpdateEditedRow(ref edited);

                return;
            }

            // Otherwise a recorded destination is written only when it differs from the row's
            // current one.
            if (newDest == IMDASD44Destination.Invalid || edited.CustomIMDASD44Destination == newDest)
                return;

            edited.CustomIMDASD44Destination = newDest;

            UpdateEditedRow(ref edited);
        }

        private void UpdateEditedRow(ref Fendezo.Muitine.Customs.BD.Goods.ProducedDocument edited)
        {
            // The no-side-effects flag is set only for this refresh, and the finally block
            // restores the previous value even if UpdateRow throws.
            bool old = GridContents.UpdateRowWithoutSideEffects;

            try
            {
                GridContents.UpdateRowWithoutSideEffects = true;
                GridContents.UpdateRow(edited);
            }
            finally
            {
                GridContents.UpdateRowWithoutSideEffects = old;
            }
        }
    }
}
