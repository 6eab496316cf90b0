/*
 * Configures an editable grid that lists the attachments of a document group. The grid has three
 * columns: an icon drawn from each row's MIME type, a clickable name, and a full-width
 * description. New, view and delete are allowed, while cloning and automatic new rows are switched
 * off. Clicking a name builds an edit-mode AttachmentUiModelController for that row and asks its
 * file model to show the file. Editing goes through the same controller, an
 * AttachmentUiModelDescriptor and an AttachmentUiModelForm. The filter and footer header controls
 * are disabled.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Framework.Resources;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.IMdas
{
    /// <summary>
    /// Attachment list+form descriptors
    /// </summary>
    public class AttachmentsUiModelListDescriptor: HxDocumentListUiModelDescriptor<AttachmentGroup>
    {
        public AttachmentsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list, null)
        {
            // The list fills its parent container instead of sizing to its own content.
            this.UiDockStyle = UiDockStyle.Fill;
        }

        public bool LetSelectOnlyOneDocument { get; set; }

        protected override void InitializeComponent()
        {
            //---------------------------------------------------------------------
            //Defaults
            //---------------------------------------------------------------------
            this.IsAutomaticNewRecordMode = false;
            this.HasTemporaryItem = false;
            this.CanCreateNewRecord = true;
            this.CanCloneRecord = false;
            this.CanViewRecord = true;
            this.AutoHeight = true;
            this.EditType = ListEditType.OnlyButton;
            this.CanDeleteRows = true;

            //---------------------------------------------------------------------
            //Columns
            //---------------------------------------------------------------------
            this.Columns.Add(new UiListColumn(Lang.GetString("Tipas"), "MimeTypePlain", QueryFieldType.String, 50)
            {
                IsCustomDraw = true,
                CustomDrawFunction = (UiGridCell cell) => DrawCell(cell)
                });
            this.Columns.Add(new UiListColumn(Lang.GetString("Pavadinimas"), "NamePlain", QueryFieldType.String, 250)
            {
                IsLink = true,
                LinkAction = (IUiListColumn cell, object data) => FileLinkAction(cell, data)
            });
            this.Columns.Add(new UiListColumn(Lang.GetString("Aprasymas"), "DescriptionPlain", QueryFieldType.String, 250) { IsFullWidthColumn = true });
        }

        /// <summary>
        /// Finds the row's AttachmentGroup through the grid data row; if the cell, the row or the
        /// data is missing or of another type, or no MIME image is found, it falls back to
        /// BitmapResources.empty so the column always gets an image.
        /// </summary>
        private Image DrawCell(UiGridCell cell)
        {
            AttachmentGroup data = (cell?.Row as UiGridDataRow)?.Data as AttachmentGroup;

            return data?.GetMimeTypeImage() ?? BitmapResources.empty;
        }

        #region Controller, Form, Edit form

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            // Edit mode is set here, so both the edit form and the link action in OpenDocument
            // receive an editable controller.
            AttachmentUiModelController controller = new AttachmentUiModelController(Factory, dataRow as AttachmentGroup);
            controller.IsEditMode = true;
            return controller;
        }

        public override IUiModelDescriptor GetEditUiModelDescriptor(IUiModelController controller)
        {
            IUiModelDescriptor descriptor = new AttachmentUiModelDescriptor(controller as AttachmentUiModelController);
            descriptor.Initialize(this.Factory);
            return descriptor;
        }

        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            AttachmentUiModelForm form = AttachmentUiModelForm.GetForm(rectangle);
            form.Initialize(controller, false);
            return form;
        }

        #endregion

        #region Custom actions

        /// <summary>
        /// The cast is unchecked, so a link column bound to anything other than an AttachmentGroup
        /// throws InvalidCastException.
        /// </summary>
        private void FileLinkAction(IUiListColumn cell, object data)
        {
            OpenDocument((AttachmentGroup)data);
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            IUiGridHeaderControl control = base.GetGridHeaderControl();
            return control;
        }

        protected override IUiGridHeaderControl GetGridFilterControl()
        {
            return null;
        }

        protected override IUiGridHeaderControl GetGridFooterControl()
        {
            return null;
        }

        #endregion

        private void OpenDocument(AttachmentGroup record)
        {
            // Each click builds a new controller through GetController instead of reusing the one
            // behind an open form.
            AttachmentUiModelController controller = GetController(record) as AttachmentUiModelController;
            IUiControl control = controller.AttachFileContainer;
            // The descriptor itself is passed as the sender of the view request.
            controller.AttachFileModel.OnViewFile(this, new EventArgs());

            return;
        }

        protected override IUiList GetListControl()
        {
            return Factory.UserInterface.Lists.EditableList;
        }

        protected override void SetNewRowValues(OrmEntityRowCore newRecord)
        {
            AttachmentGroup attachment = newRecord as AttachmentGroup;
        }

        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            // A new row is bound to this descriptor's document and flagged as new before the base
            // list inserts it.
            AttachmentGroup row = new AttachmentGroup((IDocument)this.Document, "");
            row.IsNew = true;
            return row;
        }
    }
}
