/*
 * The editor for one authorisation row, with a type picker and text boxes for the reference number
 * and the holder of authorisation. InitializeControls sets up lazy factories, so each control is
 * built on first use and then reused. GetControlByDataSource turns the list descriptor's column
 * names into these controls.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.IMdas.List
{
    public class AuthorisationUiModelController : HxDocumentListItemUiModelController<AuthorisationGroup>
    {
        /// <summary>
        /// These stay null until InitializeControls runs, so reading the matching properties before
        /// that throws a NullReferenceException.
        /// </summary>
        private Lazy<IUiBindableControl> typePicker;
        private Lazy<IUiBindableControl> referenceTextBox;
        private Lazy<IUiBindableControl> holderOfAuthorisationTextBox;

        public AuthorisationUiModelController()
        {
        }

        public AuthorisationUiModelController(Factory factory, AuthorisationGroup dataSource, string caption = null) : base(factory, dataSource, caption)
        {
        }

        public AuthorisationUiModelController(Factory factory, HxDocumentListItemList<AuthorisationGroup> list, string caption = null) : base(factory, list, caption)
        {
        }

        public AuthorisationUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }
    
        public IUiBindableControl TypePicker => typePicker.Value;

        public IUiBindableControl ReferenceTextBox => referenceTextBox.Value;

        public IUiBindableControl HolderOfAuthorisationTextBox => holderOfAuthorisationTextBox.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // base.InitializeControls runs first. The lambdas read the dataSource field only when
            // a control is first requested.
            typePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.type));
            referenceTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.referenceNumber));
            holderOfAuthorisationTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.holderOfAuthorisation));
        }

        /// <summary>
        /// The row form's boxes for the list's columns (AuthorisationUiModelListDescriptor).
        /// </summary>
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Column names match ignoring case, and the type column is "TypeText", not the field
            // name. An unknown name gives null, and a null name throws. The same control instance
            // is passed twice to GetControl.
            if (dataSource.Equals("TypeText", StringComparison.OrdinalIgnoreCase)) return GetControl("TypePicker", "", TypePicker, TypePicker);
            else if (dataSource.Equals("referenceNumber", StringComparison.OrdinalIgnoreCase)) return GetControl("ReferenceTextBox", "", ReferenceTextBox, ReferenceTextBox);
            else if (dataSource.Equals("holderOfAuthorisation", StringComparison.OrdinalIgnoreCase)) return GetControl("HolderOfAuthorisationTextBox", "", HolderOfAuthorisationTextBox, HolderOfAuthorisationTextBox);
            else return null;
        }

        protected override IUiModelListDescriptor GetListDescriptor(DocumentGroup document)
        {
            return new AuthorisationUiModelListDescriptor(document, List);
        }
    }
}
