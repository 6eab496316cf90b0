/*
 * Lays out the edit form for one record as three text boxes bound to kodas, pavad and adres, 70,
 * 450 and 450 wide. Each is followed by a line break, so each box takes a row of its own.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.Classification.Bankai
{
    public class BankEditUiModelDescriptor : ClassificationUiModelDescriptor
    {
        public BankEditUiModelDescriptor(IUiModelController controller) : base(controller as ClassificationUiModelController)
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
        }
    }
}
