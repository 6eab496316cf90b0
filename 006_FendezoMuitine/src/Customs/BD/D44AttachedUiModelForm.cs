/*
 * Defines the attachment list form, its list layout and the edit layout for one attachment. The
 * list descriptor shows a type icon, a file name link and a full-width description, and allows
 * creating, viewing and deleting records but not cloning them or deleting rows. Clicking a name
 * builds an edit controller and opens the stored file through its AttachFileUserControl. Editing a
 * row instead uses a controller in edit mode, a form from D44AttachmentDocumentUiModelForm and the
 * descriptor that lays out the document label, file panel, name and description.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods.D44;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Fendezo.Muitine.Customs.Bd
{
    public class D44AttachmentsUiModelForm : Muitine.Customs.BD.HeaderLists.BdDocumentListUiModelForm<D44Attachment>
    {
        public D44AttachmentsUiModelForm(DocumentGroup dataSource, string informationType, Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter = null, IMuitineControlsFactory controlsFactory = null, Rectangle locationRectangle = default) :
            base(dataSource, informationType, listDescriptorGetter, controlsFactory, locationRectangle)
           

        {
            Text = Klevas.Lang.GetString("Files");

        }

        public override IUiControl GetControl()
        {
            var c = base.GetControl();
            // The list form cannot shrink below 500 by 500.
            c.MinimumSize = new Size(500, 500);

            return c;
        }
    }

    public class D44AttachmentsUiModelListDescriptor : Muitine.Customs.BD.TemporaryData.BdTemporaryListUiModelDescriptor<D44Attachment>
    {
        public D44AttachmentsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list)
        {
        }

        protected override void InitializeComponent()
        {
            IsAutomaticNewRecordMode = false;

            HasTemporaryItem = false;
            CanCreateNewRecord = true;
            CanCloneRecord = false;
            CanViewRecord = true;
            AutoHeight = true;
            EditType = ListEditType.FullEdit;

            CanDeleteRecord = true;
            CanDeleteRows = false;

            Columns.Add(new UiListColumn($"{Klevas.Lang.GetString("Tipas")}", "Type", default(QueryFieldType), 50, false, null, null)
            {
                IsCustomDraw = true,
                CustomDrawFunction = cell => DrawCell(cell)
            });
            Columns.Add(new UiListColumn($"{Klevas.Lang.GetString("Pavadinimas")}", "FileName", default(QueryFieldType), 100, false, null, null)
            {
                IsLink = true,

                LinkAction = (cell, data) => FileLinkAction(cell, data),
            });

            Columns.Add(new UiListColumn($"{Klevas.Lang.GetString("Aprasymas")}", "Description", default(QueryFieldType), 100, false) { IsFullWidthColumn = true });
        }

        Image DrawCell(Klevas.Core.Controls.Grid.UiGridCell cell)
        {
            var dataSource = (cell?.Row as UiGridDataRow)?.Data as D44Attachment;
             // A null cell, a row without attachment data, or an attachment with no image all fall
             // back to the empty bitmap.
             return  dataSource?.GetMimeTypeImage() ?? Fendezo.Framework.Resources.BitmapResources.empty;
        }

        private void FileLinkAction(IUiListColumn cell, object data)
        {
            // Clicks on rows holding other data do nothing.
            if (data is D44Attachment)
                OpenDocument(data as D44Attachment );
        }
        void OpenDocument(D44Attachment record)
        {
            // A new controller is built on each click.
            var controller = GetController(record) as D44AttachedDocumentUiModelController;

            // Reading this property runs the lazy factory that sets AttachFileModel, which the
            // next line needs.
            var form = controller.AttachFileContainer;


            controller.AttachFileModel.OnViewFile(this, new EventArgs());
        }

        /// <summary>
        /// No filter header and no footer are shown for this list.
        /// </summary>
        protected override IUiGridHeaderControl GetGridFilterControl() => null;
        protected override IUiGridHeaderControl GetGridFooterControl()=>null;
        protected override IUiList GetListControl() =>  Factory.UserInterface.Lists.EditableList;
        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            // A new record belongs to the form's current document and is marked new.
            var newRecord = new D44Attachment(Document as IDocument)
            {
                IsNew = true
            };
            return newRecord;
        }
        protected override void PerformDeleteData(OrmEntityRowCore item)
        {
            var recToDelete = item as D44Attachment;
            // The record is flagged deleted and its storage item saved before the base delete
            // runs.
            recToDelete.IsDeleted = true;
            recToDelete.SaveStorageItem();
            base.PerformDeleteData(item);
        }

        protected override IUiModelController GetController(IOrmDataRow dataRow) => new D44AttachedDocumentUiModelController(Factory, dataRow as D44Attachment) { IsEditMode = true };

        public override IUiModelDescriptor GetEditUiModelDescriptor(IUiModelController controller)
        {
            var modelDescriptor = new D44AttachmentDocumentUiModelDescriptor(controller as D44AttachedDocumentUiModelController);
            modelDescriptor.Initialize(Factory);
            return modelDescriptor;
        }
        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            var form = D44AttachmentDocumentUiModelForm.GetForm(rectangle);
            form.Initialize(controller, false);
            return form;
        }

    }

    public class D44AttachmentDocumentUiModelDescriptor : UiModelDescriptor<D44AttachedDocumentUiModelController>
    {
        public D44AttachmentDocumentUiModelDescriptor(D44AttachedDocumentUiModelController controller)
          : base(controller)
        {
        }

        public D44AttachmentDocumentUiModelDescriptor()
        {
        }


        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // The descriptor forces edit mode even when the controller was created without it.
            controller.IsEditMode = true;
            // The null-conditional reads leave the type and description blank when the data source
            // is missing.
            Add($"{Klevas.Lang.GetString("Dokumentas")}: {controller?.DataSource?.Type} -  {controller?.DataSource?.Description}", InformationType.InformationLabel, false);

            Add(new UiModelGroupSeparator("PateikiamasPriedas"), false);

            // The file label, the attach panel and a line break form one row above the name and
            // description boxes.
            Add(Klevas.Lang.GetString("Failas") + ":", InformationType.InformationLabel)
                .Add(controller.AttachFileContainer)
                .Add(new UiModelNextLine(), false);

            Add(new UiModelGroupSimple(), false);

            Add(controller.NameTextBox).Add(new UiModelNextLine(), false);

            Add(controller.DescriptionTextBox);

        }
    }
}
