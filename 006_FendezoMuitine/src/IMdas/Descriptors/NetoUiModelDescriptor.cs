/*
 * Lays out a bordered goods-item group with the net-mass box, then the document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class NetoUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public NetoUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public NetoUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("Neto");
        base.InitializeComponents();
            Add(controller.NetMassTextBox, new Rectangle(2, 20, 55, 19));

            // y 39 is the box's bottom (20 + 19); x 90 lies 33 past its end at 57.
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(90, 39, 2, 2));
        }
}
}
