/*
 * Builds the TIR document form from three part descriptors that share one controller, stacked at
 * vertical offsets 0, 374 and 805, and leaves the data source's changed flag as it stood before
 * the parts were built.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<TirDocumentUiModelController>
    {
        public TirDocumentUiModelDescriptor(TirDocumentUiModelController controller) : base(controller) { }
        public TirDocumentUiModelDescriptor() : base() { }

        protected override void InitializeComponents()
        {
            // Read before any part is added; a null controller or data source counts as unchanged,
            // so the reset below is then skipped through the null checks.
            var changed = controller?.DataSource?.IsChanged ?? false;

            base.InitializeComponents();

            Add(new Tir01PartUiModelDecriptor(controller), new System.Drawing.Point(0, 0));
            Add(new Tir02PartUiModelDecriptor(controller), new System.Drawing.Point(0, 374));
            Add(new Tir03PartUiModelDecriptor(controller), new System.Drawing.Point(0, 805));

            // Only clears the flag when the data was unchanged on entry, so edits made before the
            // form was rebuilt stay marked.
            if (!changed) controller?.DataSource?.ResetIsChanged();
        }
    }
}
