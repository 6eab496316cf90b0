/*
 * Sets up an in-place edited grid of AdditionalInformation rows for a document group. Each row
 * shows a code cell as a document picker and a text cell as a text box, and both come from one
 * controller. That controller is built once from a fresh row when the columns are defined. The
 * grid is read-only, with no header toolbar, unless the head document reports that it can be
 * saved. A third column for IsHeaderItem appears only when the good's D321 value is 1 and the
 * list's BD document is in IMDAS header mode. While a direct cell edit is under way, a clone of
 * the edited row is held.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.Bis;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using Fendezo.Muitine.Customs.BD.BisImportFromTxt;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Customs.BD.TemporaryData;

namespace Fendezo.Muitine.Customs.Bis
{
    public class AdditionalInformationUiModelListDescriptor : BdTemporaryListUiModelDescriptor<AdditionalInformation>
    {
        /// <summary>
        /// Kept separately from the base class's Document so it can be used to reach the head
        /// document for the save check and be cast to BDGood in DefineColumns.
        /// </summary>
        protected DocumentGroup document { get; }

        public AdditionalInformationUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list, null)
        {
            this.document = document;
        }

        /// <summary>
        /// This method only switches IsEditMode off, never on. A null result from the as-cast, or a
        /// CanSave that is false or null, counts as not savable.
        /// </summary>
        protected override void InitializeComponent()
        {
            if (((MuitineDocumentHead)(document.Document as BDDocument))?.CanSave != true)
                IsEditMode = false;

            CanCloneRecord = false;
            IsAutomaticNewRecordMode = true;
            EditType = ListEditType.CellsEditable;


            DefineColumns();
        }

        protected virtual void DefineColumns()
        {
            // The controller is built from a throwaway new row and captured by both cell getters,
            // so the editors for every row come from this one controller; each getter passes in
            // only the current row's own code or text object.
            var controller = GetController(GetNewOrmEntityRow() as AdditionalInformation);
            Columns.Add(new UiListColumn(Lang.GetString("Pavad"), nameof(AdditionalInformation.CodePlain), QueryFieldType.ReferenceEntry, 60, false)
            {
                IsEditable = true,
                IsSortable = false,
                BindableControlGetter = cellInfo => this.GetDocumentPicker(cellInfo, controller),
            });

            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), nameof(AdditionalInformation.TextPlain), QueryFieldType.ReferenceEntry, 200, false)
            {
                IsEditable = true,
                IsSortable = false,
                IsFullWidthColumn = true,
                BindableControlGetter = cellInfo => this.GetReferenceTextbox(cellInfo, controller)
            });

            if (((BDGood)document).D321.Value == 1)
            {
                // If DataSource is not a BdTemporaryList or its Bd is not a BDDocument, bd is null
                // and the header-level column is left out.
                var bd = (DataSource as BdTemporaryList<AdditionalInformation>)?.Bd as BDDocument;
                if (bd?.IMDASHeaderDocumentMode == true)
                    Columns.Add(new UiListColumn(Lang.GetString("SiuntosLygmuo"), nameof(AdditionalInformation.IsHeaderItem), QueryFieldType.Entry, 100, false)
                    {
                        IsEditable = true,
                        IsSortable = false
                    });
            }
        }

        /// <summary>
        /// Reads the row's AdditionalInformation from the grid cell, passes its text object to the
        /// shared controller as an IDocument, and sets SelectOnEntry on the text box it gets back.
        /// </summary>
        protected IUiBindableControl GetReferenceTextbox(UiGridCell cellInfo, IUiModelController controllerInterface)
        {
            var item = (cellInfo?.Row as UiGridDataRow)?.Data as AdditionalInformation;
            var controller = controllerInterface as AdditionalInformationUiModelController;

            var docForRT = item.text as IDocument;
            var textBox = controller.GetDocumentTextBox(docForRT)
                as IUiBindableTextBox;
            textBox.SelectOnEntry = true;
            return textBox;
        }

        /// <summary>
        /// Same pattern as GetReferenceTextbox, but for the row's code object, which is cast
        /// directly to IDocumentWithReference rather than with as.
        /// </summary>
        IUiBindableControl GetDocumentPicker(UiGridCell cellInfo, IUiModelController controllerInterface)
        {
            var item = (cellInfo?.Row as UiGridDataRow)?.Data as AdditionalInformation;
            var controller = controllerInterface as AdditionalInformationUiModelController;

            var referenceDocument = (IDocumentWithReference)item.code;
            return controller.GetDocumentPicker(referenceDocument);
        }

        /// <summary>
        /// Returning null leaves the grid without a header toolbar when the document cannot be
        /// saved, which matches the read-only mode set in InitializeComponent.
        /// </summary>
        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            if (((MuitineDocumentHead)(document.Document as BDDocument))?.CanSave != true)
                return null;
            IUiGridHeaderControl ret = base.GetGridHeaderControl();
            return ret;
        }

        /// <summary>
        /// Controllers always start in edit mode, whatever the grid's own IsEditMode is.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            var ret = new AdditionalInformationUiModelController(Factory, dataRow as AdditionalInformation);
            ret.IsEditMode = true;
            return ret;
        }

        protected override OrmEntityRowCore GetNewOrmEntityRow() => new AdditionalInformation(Document);


        /// <summary>
        /// Holds a clone of the row taken when a direct cell edit starts; it is null at all other
        /// times.
        /// </summary>
        protected AdditionalInformation CopyBeforeEdit { get; private set; } = null;

        protected override void OnCellDirectEditStarted(UiGridCell item)
        {
            CopyBeforeEdit = ((item.Row as UiGridDataRow).Data as AdditionalInformation).Clone() as AdditionalInformation;
            base.OnCellDirectEditStarted(item);
        }

        protected override void OnCellDirectEdit(UiGridCell item)
        {
            base.OnCellDirectEdit(item);

            var newItem = (item.Row as UiGridDataRow).Data as AdditionalInformation;

            // Cleared after the base handling, so each edit works from its own new snapshot.
            CopyBeforeEdit = null;
        }
    }
}
