/*
 * Lays out the record edit form as six text boxes bound to kodas, pavad, adres, zyme, rejk and
 * pastab. The first box is 70 wide and the rest 450. Each box is followed by a line break, so the
 * six fields stack in six rows in this order.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Classification.MuitinesSandeliai
{
    public class SandelEditUiModelDescriptor : ClassificationUiModelDescriptor
    {
        public SandelEditUiModelDescriptor(IUiModelController controller) : base(controller as ClassificationUiModelController)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.GetTextBox("kodas", 70, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("pavad", 450, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("adres", 450, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("zyme", 450, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("rejk", 450, true, true))
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox("pastab", 450, true, true))
                .Add(new UiModelNextLine(), false);
        }
    }
}
