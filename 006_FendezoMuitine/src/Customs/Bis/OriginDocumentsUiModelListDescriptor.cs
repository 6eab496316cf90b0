/*
 * Sets up an inline-edited grid of previous documents for one goods item, picking columns from the
 * declaration's flags, and caps the row count at 9, or 99 when the declaration's IsIMdas flag is
 * set. After an edit, delete, item update or edit-form close, CheckAutomaticMode turns off
 * new-record creation and the temporary blank row once the cap is reached. UpdateStatusControls
 * then shows a red warning in edit mode at the cap. EditData also drops record-creation operations
 * at the cap. Cell editors come from a PreviousDocumentsUiModelController built by GetController.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bis
{
    public class OriginDocumentsUiModelListDescriptor : BdBisListUiModelDescriptor<PreviousDocument>
    {
        readonly BDGood good;

        IUiBindableControl statusText;
        IUiContainer statusContainer;

        readonly int maxDocs;

        public OriginDocumentsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list)
        {

            good = (document as BdGoodGroup)?.Good;

            IsAutomaticNewRecordMode = true;

            // The row cap defaults to 9 and is raised to 99 for IsIMdas declarations; the other
            // methods compare DataSource.Count with it.
            maxDocs = 9;

            if (good.Bd.IsIMdas)
                maxDocs = 99;
        }

        /// <summary>
        /// The controller built here from a new blank row is shared by most cell-editor lambdas,
        /// because each helper reads the PreviousDocument from its own cell and uses the controller
        /// only to make the control. The IE07 goods-number column instead builds a controller
        /// around each row's own data. The type-code and date columns appear only when the
        /// declaration is not IsIMdas and D001 is not "TR". IsIMdas adds goods item, quantity, a
        /// read-only unit, package count and package type columns.
        /// </summary>
        protected override void InitializeComponent()
        {
            CanCloneRecord = false;
            var controller = GetController(GetNewOrmEntityRow() as PreviousDocument) as PreviousDocumentsUiModelController;

            CheckAutomaticMode();

            EditType = ListEditType.FullInlineEditing;

            this.MustSpecifyEditableColumns = true;

            if ((good?.Bd?.IsIMdas != true) && (good?.Bd.Header.D001.Value != "TR"))
                this.Columns.Add(new UiListColumn(Lang.GetString("Tipas"), nameof(PreviousDocument.IKODASText), QueryFieldType.Text, 60, false, null, cellInfo => GetCodePicker(cellInfo, controller)) { IsEditable = true, IsSortable = false });

            this.Columns.Add(new UiListColumn(Lang.GetString("Pavad"), nameof(PreviousDocument.IPAVADText), QueryFieldType.Text, 80, false, null, cellInfo => GetDocumentPicker(cellInfo, controller)) { IsEditable = true, IsSortable = false });
            this.Columns.Add(new UiListColumn(Lang.GetString("Numeris"), nameof(PreviousDocument.ReferencePlain), QueryFieldType.Text, 200, false, null, cellInfo => GetReferenceTextBox(cellInfo, controller)) { IsEditable = true, IsSortable = false });
            if ((good?.Bd.Header.D001.Value != "TR") && !(good?.Bd.IsIMdas ?? false))
                this.Columns.Add(new UiListColumn(Lang.GetString("MrnData"), nameof(PreviousDocument.IssueDatePlain), QueryFieldType.DateOrBrankDate, 120) { IsEditable = true, IsSortable = false });

            if ((bool)good?.Bd.Header.IsUsedIE07)
            {
                this.Columns.Add(new UiListColumn(Lang.GetString("PrekiuNumeriai"), nameof(PreviousDocument.IgrGoodsText), QueryFieldType.Text, 80, false, null, cellInfo => (GetController((cellInfo.Row as UiGridDataRow).Data as PreviousDocument) as PreviousDocumentsUiModelController).D40PRKNRContainer) { IsEditable = true, IsSortable = false });
            }

            if (good?.Bd?.IsIMdas == true)
            {
                this.Columns.Add(new UiListColumn(Lang.GetString("PrekiuNumeriai"), nameof(PreviousDocument.goodsItemIdentifier), QueryFieldType.Number, 100, false) { IsEditable = true, IsSortable = false });
                this.Columns.Add(new UiListColumn(Lang.GetString("kiekis"), nameof(PreviousDocument.quantityText), QueryFieldType.Decimal3, 100, false, null, cellInfo => GetQuantityTextBox(cellInfo, controller)) { IsEditable = true, IsSortable = false });
                this.Columns.Add(new UiListColumn(Lang.GetString("MeasUnits"), nameof(PreviousDocument.measurementUnitAndQualifier), QueryFieldType.Text, 50, true) { IsEditable = false });
                this.Columns.Add(new UiListColumn(Lang.GetString("NumberOfPackages"), nameof(PreviousDocument.numberOfPackagesText), QueryFieldType.Number, 70, false, null, cellInfo => GetNumberOfPackagesTextBox(cellInfo, controller)) { IsEditable = true, IsSortable = false });
                this.Columns.Add(new UiListColumn(Lang.GetString("PakuociuRusys"), nameof(PreviousDocument.typeOfPackagesText), QueryFieldType.Text, 50, false, null, cellInfo => GetTypeOfPackagesPicker(cellInfo, controller)) { IsEditable = true, IsSortable = false });
            }
        }

        protected override void OnEditFormClosed(object sender, EventArgs e)
        {
            // The cap is checked again before base handling so the grid's creation state matches
            // the row count when the form closes.
            CheckAutomaticMode();

            base.OnEditFormClosed(sender, e);
        }

        protected override void OnCellDirectEdit(UiGridCell item)
        {
            // Base handling runs first so the cap checks see the row count after the edit.
            base.OnCellDirectEdit(item);

            CheckAutomaticMode();

            UpdateStatusControls();
        }

        /// <summary>
        /// Builds an auto-sized outer panel holding a fixed 25-pixel panel with red caption text.
        /// The inner panel and text are kept in fields so UpdateStatusControls can change them
        /// later.
        /// </summary>
        protected override IUiContainer GetStatusControl()
        {
            var result = Factory.UserInterface.Containers.Panel;

            result.AutoSize = true;
            result.UiDockStyle = UiDockStyle.Fill;
            statusContainer = Factory.UserInterface.Containers.Panel;

            statusContainer.UiPadding = new UiPadding(2);

            statusContainer.AutoSize = false;
            statusContainer.Height = 25;
            statusContainer.UiDockStyle = UiDockStyle.Fill;
            statusText = Factory.UserInterface.TextBoxes.CaptionTextBox;
            statusText.UiDockStyle = UiDockStyle.Full;
            statusText.ForeColor = Color.Red;
            statusContainer.AddControl(statusText);


            result.AddControl(statusContainer);

            UpdateStatusControls();

            return result;
        }

        void UpdateStatusControls()
        {
            // Until GetStatusControl has created the controls there is nothing to update.
            if ((statusText == null) || (statusContainer == null))
                return;

            // With maxDocs 9, nine rows in edit mode show the warning and eight rows hide it.
            if (IsEditMode && (DataSource.Count >= maxDocs))
            {
                statusText.Text = Lang.GetString("Virsytas9DokumentuSkaicius");
                statusContainer.Visible = true;
            }
            else
            {
                statusText.Text = "";
                statusContainer.Visible = false;
            }
        }

        void CheckAutomaticMode()
        {
            // Count > maxDocs - 1 matches the >= maxDocs test used elsewhere: with maxDocs 99, the
            // 99th row turns creation off. Outside edit mode CanCreateNewRecord is false, but
            // automatic mode and the temporary item stay on.
            if (IsEditMode && (DataSource.Count > (maxDocs - 1)))
            {
                CanCreateNewRecord = false;
                IsAutomaticNewRecordMode = false;
                HasTemporaryItem = false;
            }
            else
            {
                CanCreateNewRecord = IsEditMode;
                IsAutomaticNewRecordMode = true;
                HasTemporaryItem = true;
            }


            // The temporary blank row is added or removed to match HasTemporaryItem before the
            // control redraws.
            GridContents.EnsureTemporaryItem();
            Control?.PerformRefreshControls();
        }

        protected override void OnDeleteRecord(object sender, UiGridEditEventArgs e)
        {
            // Base deletion runs first, so one fewer row can turn creation back on below the cap.
            base.OnDeleteRecord(sender, e);

            CheckAutomaticMode();
            UpdateStatusControls();
        }

        protected override void ListItemUpdated(int index, UiGridRow sender)
        {
            base.ListItemUpdated(index, sender);

            CheckAutomaticMode();
            UpdateStatusControls();
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            UpdateStatusControls();
        }

        IUiBindableControl GetReferenceTextBox(UiGridCell cellInfo, IUiModelController controllerInterface)
        {
            var data = (cellInfo?.Row as UiGridDataRow).Data as PreviousDocument;
            var controller = controllerInterface as PreviousDocumentsUiModelController;
            var bd = (DataSource as BdGoodList<PreviousDocument>)?.Bd;
            IUiBindableControl result = null;

            // IE07 declarations edit the reference through a picker over D40NPicker; others use a
            // plain text box over INUMER.
            if (bd.Header.IsUsedIE07)
                result = controller.GetDocumentPicker(data.D40NPicker);
            else
                result = controller.GetDocumentTextBox(data.INUMER);

            return result;
        }


        IUiBindableControl GetQuantityTextBox(UiGridCell cellInfo, PreviousDocumentsUiModelController controllerInterface)
        {
            var data = (cellInfo?.Row as UiGridDataRow).Data as PreviousDocument;
            var controller = controllerInterface;
            IUiBindableControl result = null;

            result = controller.GetDocumentNumberTextBox(data.quantity);

            return result;
        }

        IUiBindableControl GetNumberOfPackagesTextBox(UiGridCell cellInfo, PreviousDocumentsUiModelController controllerInterface)
        {
            var data = (cellInfo?.Row as UiGridDataRow).Data as PreviousDocument;
            var controller = controllerInterface;
            IUiBindableControl result = null;

            result = controller.GetDocumentIntegerTextBox(data.numberOfPackages);

            return result;
        }

        IUiBindableControl GetCodePicker(UiGridCell cellInfo, IUiModelController controllerInterface)
        {
            var data = (cellInfo?.Row as UiGridDataRow).Data as PreviousDocument;
            var controller = controllerInterface as PreviousDocumentsUiModelController;

            var result = controller.GetDocumentPicker(data.KodasOriginPicker);
            // The type code is limited to a single character.
            result.MaxLength = 1;
            return result;
        }


        IUiBindableControl GetTypeOfPackagesPicker(UiGridCell cellInfo, PreviousDocumentsUiModelController controllerInterface)
        {
            var data = (cellInfo?.Row as UiGridDataRow).Data as PreviousDocument;
            var controller = controllerInterface;

            var result = controller.GetDocumentPicker(data.typeOfPackages);
            // The package type code is limited to three characters.
            result.MaxLength = 3;
            return result;
        }


        IUiBindableControl GetDocumentPicker(UiGridCell cellInfo, IUiModelController controllerInterface)
        {
            var data = (cellInfo?.Row as UiGridDataRow).Data as PreviousDocument;
            var controller = controllerInterface as PreviousDocumentsUiModelController;

            return controller.GetDocumentPicker(data.POriginPicker);
        }


        IUiBindableControl GetGoodNoPicker(UiGridCell cellInfo, IUiModelController controllerInterface)
        {
            var data = (cellInfo?.Row as UiGridDataRow).Data as PreviousDocument;
            var controller = controllerInterface as PreviousDocumentsUiModelController;
            var bd = (DataSource as BdGoodList<PreviousDocument>)?.Bd;
            IUiBindableControl result = null;

            // As with the reference column, IE07 uses a picker and other declarations a text box,
            // both bound to D40PRKNR.
            if (bd.Header.IsUsedIE07)
                result = controller.GetDocumentPicker(data.D40PRKNR);
            else
                result = controller.GetDocumentTextBox(data.D40PRKNR);

            return result;
        }

        /// <summary>
        /// Every controller is created in edit mode, whatever the list's own IsEditMode.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataRow) => new PreviousDocumentsUiModelController(Factory, dataRow as PreviousDocument) { IsEditMode = true };

        protected override OrmEntityRowCore GetNewOrmEntityRow() => new PreviousDocument(Document);

        protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
        {
            // At the cap, a RecordCreated operation is dropped before reaching the base class, so
            // no row past maxDocs is added.
            if (IsEditMode && (DataSource.Count >= maxDocs) && (uiGridEditOperationType == UiGridEditOperationType.RecordCreated))
                return;
            base.EditData(uiGridEditOperationType, data, e);
        }
    }
}
