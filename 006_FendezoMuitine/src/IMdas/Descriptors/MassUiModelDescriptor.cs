/*
 * Lays out a bordered goods-item group with the gross-mass box, then the document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class MassUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public MassUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public MassUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("Mase");
        base.InitializeComponents();
        Add(controller.GrossMassTextBox, new Rectangle(2, 20, 120, 19));

            // x 124 is two past the box's end (2 + 120); y 39 is its bottom (20 + 19).
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(124, 39, 2, 2));
        }
}
}
