/*
 * Lays out the record edit form as four text boxes bound to kod_tr, pavad, adres and salis. The
 * first box is 70 wide and the others 450. Each box is followed by a line break so it takes a row
 * of its own.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Classification.MuitinesIstaigos
{
    public class PostaiEditUiModelDescriptor : ClassificationUiModelDescriptor
    {
        public PostaiEditUiModelDescriptor(IUiModelController controller) : base(controller as ClassificationUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.GetTextBox("kod_tr", 70, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("pavad", 450, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("adres", 450, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("salis", 450, true, true))
                .Add(new UiModelNextLine(), false);
        }
    }
}
