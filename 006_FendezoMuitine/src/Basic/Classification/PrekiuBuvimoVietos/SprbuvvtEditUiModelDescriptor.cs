/*
 * Lays out the record edit form as three text boxes bound to kodas, pavad and adres, 200, 450 and
 * 450 wide. Each box is followed by a line break, so each one takes a row of its own.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Classification.PrekiuBuvimoVietos
{
    public class SprbuvvtEditUiModelDescriptor : ClassificationUiModelDescriptor
    {
        public SprbuvvtEditUiModelDescriptor(IUiModelController controller) : base(controller as ClassificationUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.GetTextBox("kodas", 200, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("pavad", 450, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("adres", 450, true, true))
                .Add(new UiModelNextLine(), false);
        }
    }
}
