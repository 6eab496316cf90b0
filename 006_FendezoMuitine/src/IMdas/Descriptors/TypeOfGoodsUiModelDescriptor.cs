/*
 * Lays out a bordered goods-item group with the type-of-goods picker, then the document caption
 * control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class TypeOfGoodsUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public TypeOfGoodsUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public TypeOfGoodsUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("Sandoris");
        base.InitializeComponents();
            Add(controller.TypeOfGoodsPicker, new Rectangle(2, 20, 40, 19));
            // y 39 is the picker's bottom (20 + 19); x 106 lies well right of its end at 42.
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(106, 39, 2, 2));

        }
}
}
