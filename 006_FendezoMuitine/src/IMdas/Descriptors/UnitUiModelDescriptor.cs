/*
 * Lays out a bordered goods-item group with the units box, then the document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class UnitUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public UnitUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public UnitUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("kiekis");
        base.InitializeComponents();
            Add(controller.UnitsTextBox, new Rectangle(2, 20, 85, 19));
            // x 89 is two past the box's end (2 + 85); y 39 is its bottom (20 + 19).
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(89, 39, 2, 2));
        }
}
}
