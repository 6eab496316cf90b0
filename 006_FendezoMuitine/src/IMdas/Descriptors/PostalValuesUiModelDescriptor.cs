/*
 * Lays out a bordered goods-item group with the postal value amount box and its currency picker,
 * then the document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class PostalValuesUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public PostalValuesUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public PostalValuesUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("Worth");
        base.InitializeComponents();
            Add(controller.PostalValueAmountTextBox, new Rectangle(2, 20, 55, 19));
            Add(controller.PostalValueCurrencyPicker, new Rectangle(59, 20, 45, 19));

            // The picker ends at x 104 (59 + 45); x 132 is 28 further, and y 39 is the row's
            // bottom.
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(132, 39, 2, 2));
        }
}
}
