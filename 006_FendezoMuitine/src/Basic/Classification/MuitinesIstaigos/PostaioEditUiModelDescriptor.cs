/*
 * Lays out the record edit form as four text boxes bound to kod_tr, kodas, pavad and adres. The
 * two code boxes are 70 wide and the other two 450. Each box is followed by a line break so it
 * takes a row of its own.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Classification.MuitinesIstaigos
{
    public class PostaioEditUiModelDescriptor : ClassificationUiModelDescriptor
    {
        public PostaioEditUiModelDescriptor(IUiModelController controller) : base(controller as ClassificationUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.GetTextBox("kod_tr", 70, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("kodas", 70, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("pavad", 450, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("adres", 450, true, true))
                .Add(new UiModelNextLine(), false);
        }
    }
}
