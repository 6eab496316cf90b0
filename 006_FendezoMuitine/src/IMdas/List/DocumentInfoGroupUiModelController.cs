/*
 * Edits one document-info row with a reference-number text box and a type picker, mapped from the
 * grid columns "ReferencePlain" and "TypeText". The controller also picks which list descriptor
 * the list dialog shows, based on the document kind. It switches between these two editors and the
 * VARIOUS caption according to how many items the list holds. Both editors are Lazy wrappers
 * created in InitializeControls, so the properties can only be read after that call; earlier reads
 * hit null fields.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Klevas.Core.Controls;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.IMdas.List
{
    public class DocumentInfoGroupUiModelController<T> : HxDocumentListItemUiModelController<T> where T : Fendezo.Muitine.IMdas.Hx.DocumentInfoGroup, new()
    {
        Lazy<IUiBindableControl> referenceNumberTextBox;
        Lazy<IUiBindableControl> typesPicker;

        public DocumentInfoGroupUiModelController()
        {
        }

        public DocumentInfoGroupUiModelController(Factory factory, T dataSource)
            : base(factory, dataSource)
        {

        }

        public DocumentInfoGroupUiModelController(Factory factory, HxDocumentListItemList<T> list, string caption = null) : base(factory, list, caption)
        {
        }

        public IUiBindableControl ReferenceNumberTextBox => referenceNumberTextBox.Value;
        public IUiBindableControl TypesPicker => typesPicker.Value;
        protected override void InitializeControls()
        {
            base.InitializeControls();
            referenceNumberTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.referenceNumber));
            this.typesPicker = new Lazy<IUiBindableControl>(() =>
            {
                IUiBindableControl result = GetDocumentPicker(dataSource.type);
                return result;
            });
        }

        protected override IUiModelListDescriptor GetListDescriptor(DocumentGroup document)
        {
            // FR0600 always gets the document-info grid. FR0500 gets it only when the group is a
            // TransportDocumentInfoGroup. For example, FR0500 with any other group type, or any
            // other kind, falls back to SupportingDocumentUiModelListDescriptor.
            if (dataSource.DocumentKind == Customs.BD.MuitineDocumentType.FR0600 || (dataSource.DocumentKind == Customs.BD.MuitineDocumentType.FR0500 && document is TransportDocumentInfoGroup))
                return new DocumentInfoGroupListUiModelListdescriptor<T>(document, this.List);
            
            return new SupportingDocumentUiModelListDescriptor(document, this.List);
        }

        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // The parameter hides the dataSource field. Matching ignores case, so "referenceplain"
            // also hits. Any other name returns null, and a null name throws on Equals.
            if (dataSource.Equals("ReferencePlain", StringComparison.OrdinalIgnoreCase))
                return GetControl("ReferencePlain", "", ReferenceNumberTextBox, ReferenceNumberTextBox);
            else if (dataSource.Equals("TypeText", StringComparison.OrdinalIgnoreCase))
                return GetControl("TypePicker", "", TypesPicker, TypesPicker);

            return null;
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            ReferenceNumberTextBox.UpdateBinding();
            TypesPicker.UpdateBinding();
            // DocVarious is read without a null check, so this relies on the base
            // InitializeControls having created it.
            DocVarious.UpdateControl();

            // A null List makes the lifted comparison false, so a controller built from a single
            // row keeps its editors. With two or more items the editors are hidden and VARIOUS is
            // shown, replacing the visibility the base call just set.
            if (this.List?.Count > 1)
            {
                ReferenceNumberTextBox.Visible = false;
                TypesPicker.Visible = false;
                DocVarious.Visible = true;
            }
            else
            {
                ReferenceNumberTextBox.Visible = true;
                TypesPicker.Visible = true;
                DocVarious.Visible = false;
            }
        }
    }
}
