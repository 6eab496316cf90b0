/*
 * Lays out a bordered goods-item group with the intrinsic value box and its currency picker, then
 * the document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class VerteUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public VerteUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public VerteUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("Worth");
        base.InitializeComponents();
            Add(controller.IntrinsicTextBox, new Rectangle(2, 20, 50, 19));
            Add(controller.CurrencyPicker, new Rectangle(54, 20, 50, 19));

            // The picker ends at x 104 (54 + 50); x 109 is five past it, and y 39 is the row's
            // bottom (20 + 19).
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(109, 39, 2, 2));
            }
}
}
