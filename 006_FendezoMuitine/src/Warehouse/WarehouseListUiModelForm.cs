/*
 * A generic list form for warehouse tables. It holds a factory that builds edit forms for records,
 * an optional factory that builds the list descriptor from that form factory, and an optional
 * default filter. GetListDescriptor combines these, applying the filter to the descriptor it gets.
 * After the form has first been shown, each reactivation re-raises the grid's selected-row change.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.Warehouse
{
    public class WarehouseListUiModelForm<T> : DataListUiModelForm<T> where T : WarehouseTable
    {
        readonly string defaultFilter;
        /// <summary>
        /// Receives the edit-form factory and returns the list descriptor, so the list can open
        /// records with the same factory this form exposes.
        /// </summary>
        readonly Func<Func<MuitineDocumentEditArgs, UiModelForm>, UiModelBaseListDescriptor> listDescriptorGetter;
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            UiModelBaseListDescriptor listDescriptor = null;

            if (listDescriptorGetter != null)
                listDescriptor = listDescriptorGetter(formGetter);

            // The filter string is stored on the descriptor, and DefineDefaultFilter is then
            // called with null.
            if (!string.IsNullOrEmpty(defaultFilter))
            {
                listDescriptor.DefaultFilter = defaultFilter;
                listDescriptor.DefineDefaultFilter(null);
            }

            return listDescriptor;
        }

        public Func<MuitineDocumentEditArgs, UiModelForm> DescriptorGetter => formGetter;

        private Func<MuitineDocumentEditArgs, UiModelForm> formGetter = null;

        /// <summary>
        /// Stays false until OnFormShown, so activations during the initial opening do not raise a
        /// selection change.
        /// </summary>
        bool isFormShown = false;

        public T PickedRecord { get; set; }

        public WarehouseListUiModelForm(
            Func<MuitineDocumentEditArgs, UiModelForm> descriptorGetter = null,
            Func<Func<MuitineDocumentEditArgs, UiModelForm>, UiModelBaseListDescriptor> listDescriptorGetter = null,
            string defaultFilter = null, int forma = 0)
        {
            this.listDescriptorGetter = listDescriptorGetter;
            this.defaultFilter = defaultFilter;
            this.formGetter = descriptorGetter;
            this.SetFormCaption();
        }

        public override void OnFormLoad()
        {
            base.OnFormLoad();
            // The caption is recomputed on load and copied to the underlying UiForm's title.
            SetFormCaption();
            this.UiForm.Text = Text;
        }

        public override void OnFormActivated()
        {
            base.OnFormActivated();
            // Re-raising the selected-row change on every later activation lets anything bound to
            // the current row refresh after returning to the form.
            if (isFormShown) this.ListDescriptor.GridContents.OnSelectedRowChange(this, new EventArgs());
        }

        public override void OnFormShown()
        {
            base.OnFormShown();
            isFormShown = true;
        }
    }
}
