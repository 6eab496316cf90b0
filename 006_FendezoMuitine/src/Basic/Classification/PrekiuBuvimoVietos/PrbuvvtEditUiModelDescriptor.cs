/*
 * Lays out the record edit form as three text boxes bound to kodas, pavad and adres, 300, 450 and
 * 450 wide. Each box is added with the extra arguments 2 and false, followed by a line break.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Classification.PrekiuBuvimoVietos
{
    public class PrbuvvtEditUiModelDescriptor : ClassificationUiModelDescriptor
    {
        public PrbuvvtEditUiModelDescriptor(IUiModelController controller) : base(controller as ClassificationUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.GetTextBox("kodas", 300, true, true), 2, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("pavad", 450, true, true), 2, false)
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("adres", 450, true, true), 2, false)
                .Add(new UiModelNextLine(), false);
        }
    }
}
