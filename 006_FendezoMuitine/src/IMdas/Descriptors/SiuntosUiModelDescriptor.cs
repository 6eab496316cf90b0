/*
 * Lays out a bordered goods-item group with the UCR reference number box, then the document
 * caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class SiuntosUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public SiuntosUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public SiuntosUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("SiuntosNr");
        base.InitializeComponents();
            Add(controller.ReferenceNumberUCRTextBox, new Rectangle(2, 20, 205, 19));
            // x 209 is two past the box's end (2 + 205); y 39 is its bottom (20 + 19).
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(209, 39, 2, 2));
        }
}
}
