/*
 * Lays out a bordered goods-item group: an amount box and a currency picker on one row, then the
 * controller's document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class CostsUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public CostsUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public CostsUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("TransportoIslaidos");
        base.InitializeComponents();
            Add(controller.CostsAmountTextBox, new Rectangle(2, 18, 55, 19))
                .Add(controller.CostsCurrencyPicker, new Rectangle(59, 18, 45, 19));

            // x 108 is four past the picker's end (59 + 45); y 37 is the row's bottom (18 + 19).
            Add(controller.GetDocumentCaption("  ", 2), new Rectangle(108, 37, 1, 2));
       }
}
}
