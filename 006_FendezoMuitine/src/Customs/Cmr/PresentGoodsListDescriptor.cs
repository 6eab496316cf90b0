/*
 * Stacks the controller's warning text box, a simple group, and the goods list followed by a
 * next-line marker, in that order. Each item is added with false.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class PresentGoodsListDescriptor : UiModelDescriptor<PresentGoodsListUiModelController>
    {
        public PresentGoodsListDescriptor(PresentGoodsListUiModelController controller) :base(controller){ }
        public PresentGoodsListDescriptor() { }

        protected override void InitializeComponents()
        {
            Add(controller.WarningTextbox, false);
            Add(new UiModelGroupSimple(), false);
            Add(controller.GoodsList, false)
                .Add(new UiModelNextLine(), false);
        }
    }
}
