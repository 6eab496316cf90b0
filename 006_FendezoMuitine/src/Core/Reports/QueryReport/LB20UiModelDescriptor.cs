using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    /// <summary>
    /// The balancing message: the declaration and document it is made for, the goods rows with
    /// their 547 documents, and the mass and package totals.
    /// </summary>
    public class LB20UiModelDescriptor : UiModelDescriptor<NewMdasMessagesUiModelController>
    {
        public LB20UiModelDescriptor()
        {
        }

        public LB20UiModelDescriptor(NewMdasMessagesUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.LrnTextBox).Add(Lang.GetString("MRN"), 1, false).Add(controller.MrnTextBox).Add(new UiModelNextLine());
            Add(controller.DocNrTextBox).Add(controller.DocDateTextBox).Add(new UiModelNextLine());
            // The goods rows above their 547 documents, in a group of their own below the fields
            // (filling the form, it covered them and left the goods rows about 50 pixels).
            var goods = controller.GoodsListSplitter;
            goods.UiDockStyle = UiDockStyle.None;
            goods.Size = new Size(650, 300);
            goods.TrySetSplitterDistance(150);
            Add(new UiModelGroupCustom(goods) { Resizable = true });
            Add(controller.LBrutoCheckBox).Add(controller.BrutoTextBox).Add(new UiModelNextLine());
            Add(Lang.GetString("BrutoKg"), 1, false).Add(controller.AllBrutoTextBox).Add(Lang.GetString("PakKiekis"), 1, false).Add(controller.AllNumberOfPiecesTextBox);
        }
    }
}
