/*
 * Table of the requested documents of one DocumentGroup: rows can be viewed but not created,
 * cloned or deleted, and the list gives no filter or footer control. Each row shows the document's
 * type, number and description next to its main answer attachment's icon, name and description.
 * The icon column is drawn by DrawCell and the name is a link that opens the attached file
 * straight away. Viewing a row uses RequestedDocumentUiModelController with
 * RequestedDocumentUiModelDescriptor inside a RequestedDocumentUiModelForm.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.IMdas.Hx;
using System;
using System.Collections.Generic;
using System.Drawing;
using Fendezo.Framework.Resources;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas
{
	public class RequestedDocumentsUiModelListDescriptor : HxDocumentListUiModelDescriptor<RequestedDocumentGroup>
	{
		public RequestedDocumentsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list):base(document, list)
		{
			UiDockStyle = UiDockStyle.Fill;
		}

		public bool LetSelectOnlyOneDocument { get; set; }

        protected override void InitializeComponent()
        {
			IsAutomaticNewRecordMode = false;
			HasTemporaryItem = false;

            CanCreateNewRecord = false;
			CanCloneRecord = false;
			CanViewRecord = true;
			AutoHeight = true;

			EditType = ListEditType.Table;
			CanDeleteRecord = false;
			CanDeleteRows = false;

			Columns.Add(new UiListColumn(Lang.GetString("Tipas"), "TypePlain", width: 50));
			Columns.Add(new UiListColumn(Lang.GetString("Numeris"), "ReferenceNumberPlain", width: 100));
			Columns.Add(new UiListColumn(Lang.GetString("Aprasymas"), "DescriptionPlain", width: 100) { IsFullWidthColumn = true });
			Columns.Add(new UiListColumn(Lang.GetString("Tipas"), "AttachmentMimeTypePlain", width: 50) { IsCustomDraw = true, CustomDrawFunction = cell => DrawCell(cell) });
			Columns.Add(new UiListColumn(Lang.GetString("Pavadinimas"), "AttachmentNamePlain", width:100) { IsLink = true, LinkAction = (cell,data) => FileLinkAction(cell, data) });
			Columns.Add(new UiListColumn(Lang.GetString("Aprasymas"), "AttachmentDescriptionPlain", width: 100) { IsFullWidthColumn = true });
		}

        private Image DrawCell(UiGridCell cell)
        {
			var row = (cell?.Row as UiGridDataRow)?.Data as RequestedDocumentGroup;
			// A cell whose row data is not a RequestedDocumentGroup gets the empty bitmap.
			return row?.MainAnswerAttachment.GetMimeTypeImage() ?? BitmapResources.empty;
        }

		protected override IUiModelController GetController(IOrmDataRow dataRow)
		{
			return new RequestedDocumentUiModelController(Factory, dataRow as RequestedDocumentGroup) { IsEditMode = true };
		}

		public override IUiModelDescriptor GetEditUiModelDescriptor(IUiModelController controller)
		{
			var descriptor = new RequestedDocumentUiModelDescriptor(controller as RequestedDocumentUiModelController);
			// The descriptor is initialised here with this list's Factory before it is returned.
			descriptor.Initialize(Factory);
			return descriptor;
		}

		protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
		{
			var ret = RequestedDocumentUiModelForm.GetForm(rectangle);
			// The form comes from GetForm, so it is placed against the clicked row's rectangle or
			// centred if that is empty.
			ret.Initialize(controller, false);
			return ret;
		}

		private void FileLinkAction(IUiListColumn cell, object data)
		{
			// OpenDocument
            if (data is RequestedDocumentGroup temp)
                OpenDocument(temp);

            
        }


        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
			var ret = base.GetGridHeaderControl();

			return ret;
        }

        protected override IUiGridHeaderControl GetGridFilterControl()
        {
			return null;
        }

		protected override IUiGridHeaderControl GetGridFooterControl()
		{
			return null;
		}

        /// <summary>
        /// Opens the attachment without showing the edit form: a fresh controller is built for the
        /// record, and OnViewFile writes its main answer file to the work directory and starts the
        /// viewer.
        /// </summary>
        private void OpenDocument(RequestedDocumentGroup record)
		{
			var controller = GetController(record) as RequestedDocumentUiModelController;

			var fileControl = controller.AttachmentController.AttachFileContainer;

			
            controller.AttachmentController.AttachFileModel.OnViewFile(this, new EventArgs());

		}

        protected override IUiList GetListControl()
        {
			return Factory.UserInterface.Lists.EditableList;
        }

        protected override void SetNewRowValues(OrmEntityRowCore newRecord)
        {
			var newDocument = newRecord as RequestedDocumentGroup;
        }

        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            // A new row gets this list's Document and an empty string and is flagged as new.
            var ret = new RequestedDocumentGroup(Document, "");
            ret.IsNew = true;
            return ret;
		}

    }
}
