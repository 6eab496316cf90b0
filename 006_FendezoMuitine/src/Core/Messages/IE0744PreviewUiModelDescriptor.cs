/*
 * Lays out the unloading remarks page of an arrival from the controls of a shared
 * IE07UiModelController. After the base components, each chain of Add calls builds one row, and a
 * UiModelNextLine ends it. Three quantity rows place each text box next to its Original
 * counterpart. LabelPastaba comes last and has no line break after it.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.TraderRegister.IE07;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The unloading remarks (IE44) of an arrival: the checks, the declared and found quantities
    /// and the result.
    /// </summary>
    public class IE0744PreviewUiModelDescriptor : UiModelDescriptor<IE07UiModelController>
    {
        public IE0744PreviewUiModelDescriptor(IE07UiModelController controller)
            : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // The first row puts two checkboxes and the unload type picker side by side.
            Add(controller.PlombNepazeistChk, false).Add(controller.AtitinkaChk, false).Add(controller.UnloadTypePicker, false).Add(new UiModelNextLine(), false);
            Add(controller.IskrovimoPabaigaChk, false).Add(controller.IskrovimoDataTextBox, false).Add(new UiModelNextLine(), false);
            // Each quantity control sits beside its Original control on the same row, so the two
            // values line up for comparison.
            Add(controller.PrekiuTextBox, false).Add(controller.PrekiuOriginalTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.BrutoTextBox, false).Add(controller.BrutoOriginalTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.VietuSkTextBox, false).Add(controller.VietuSkOriginalTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.PlombaNrTextBox, false).Add(new UiModelNextLine(), false);
            // The two result text boxes share the last full row, just before the label.
            Add(controller.IskrRezTextBox, false).Add(controller.TikrRezTextBox, false).Add(new UiModelNextLine(), false);
            Add(controller.LabelPastaba, false);
        }
    }
}
