/*
 * Drives the editor for an additional-information group of a document list item. It builds a code
 * picker and a text box, maps the field names "code" and "text" to them, and on each screen
 * refresh shows either those two editors or the DocVarious control, depending on how many items
 * the list holds. Both editors live in Lazy fields that InitializeControls assigns, so it must run
 * before CodePicker or TextTextBox is read.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;

using Lang = Fendezo.Klevas.Lang;

using Ind = Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.IMdas.List;
using Fendezo.Muitine.IMdas.Hx;
using System.Collections.Generic;


namespace Fendezo.Muitine.IMdas
{
    public class AdditionalInformationUiModelController<T> : HxDocumentListItemUiModelController<AdditionalInformationGroup>
    {
        public AdditionalInformationUiModelController() : base()
        {

        }

        public AdditionalInformationUiModelController(Factory factory, AdditionalInformationGroup dataSource, string caption = null) : base(factory, dataSource, caption)
        {

        }
        public AdditionalInformationUiModelController(Factory factory, IOrmDataRow dataSource): base(factory, dataSource)
        {

        }

        public AdditionalInformationUiModelController(Factory factory, HxDocumentListItemList<AdditionalInformationGroup> list, string caption = null) : base(factory,list,caption)
        {

        }

        public override string GetFormCaption()
        {
            return Lang.GetString("PapInfoSarasas");
        }

        /// <summary>
        /// Stays null until InitializeControls assigns it, so reading CodePicker before that throws
        /// NullReferenceException; after that, the picker is built on its first read.
        /// </summary>
        Lazy<IUiBindableControl> codePicker;
        public IUiBindableControl CodePicker { get { return codePicker.Value; } }

        Lazy<IUiBindableControl> textTextBox;
        public IUiBindableControl TextTextBox { get { return textTextBox.Value; } }

        protected override IUiModelListDescriptor GetListDescriptor(DocumentGroup document) => new AdditionalInformationUiModelListDescriptor(document, List);

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // The picker binds to the code field of the current data source. Casting the last null
            // argument to a delegate type fixes which overload is called while passing no
            // descriptor factory.
            codePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.code, 0,0,null, null, false, (Func<IDocumentWithReference, Func<IUiBindableControl>, Func<object, object>, ClassificationUiModelPickerDescriptor>)null));


            textTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.text, 0,0,null));

        }
        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            
            // Names match case-insensitively, so "CODE" reaches the picker; any name other than
            // code or text yields null.
            if (dataSource.Equals("code", StringComparison.OrdinalIgnoreCase))
                return GetControl("code", "", CodePicker, CodePicker);

            
            else if (dataSource.Equals("text", StringComparison.OrdinalIgnoreCase))
                return GetControl("text", "", TextTextBox, TextTextBox);
            
            return null; 
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // A null List makes the lifted comparison false, so a missing list gets the
            // single-item layout. With 3 items the editors hide and DocVarious shows; with 1 item
            // or none, the reverse happens.
            if (List?.Count > 1)
            {
                CodePicker.Visible = TextTextBox.Visible = false;
                DocVarious.Visible = true;
            }
            else
            {
                CodePicker.Visible = TextTextBox.Visible = true;
                DocVarious.Visible = false;
            }
            CodePicker.UpdateBinding();
            TextTextBox.UpdateBinding();
        }

    }
}
