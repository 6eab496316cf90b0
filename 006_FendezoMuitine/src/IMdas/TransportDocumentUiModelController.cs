/*
 * Controller for a single transport document row. It exposes a lazily created picker bound to the
 * row's type field, which the transport document list grid uses as the editor for its Tipas
 * column.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Document;
using System;

namespace Fendezo.Muitine.IMdas
{
    public class TransportDocumentUiModelController : MuitineUiModelController<TransportDocumentInfoGroup>
    {
        private Lazy<IUiBindableControl> typePicker;

        /// <summary>
        /// Default constructor needed for inheritance.
        /// </summary>
        public TransportDocumentUiModelController() { }

        public TransportDocumentUiModelController(Factory factory, TransportDocumentInfoGroup dataSource) : base(factory, dataSource) { }

        public IUiBindableControl TypePicker
        {
            get
            {
                return typePicker.Value;
            }
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The picker is created on first access of TypePicker, so TypePicker must not be read
            // before InitializeControls has run.
            typePicker = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.type));
        }

    }
}
