/*
 * Lays out a bordered goods-item group with the goods item number box, then the document caption
 * control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class PrekesNrUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public PrekesNrUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public PrekesNrUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("PrNr");
        base.InitializeComponents();
        Add(controller.GoodsItemNumberTextBox, new Rectangle(2, 20, 25, 19));
            // x 19 falls inside the box's span (2 to 27); y 39 is the box's bottom (20 + 19).
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(19, 39, 2, 2));
        }
}
}
