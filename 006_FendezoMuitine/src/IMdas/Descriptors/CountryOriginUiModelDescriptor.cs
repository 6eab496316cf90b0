/*
 * Lays out a bordered goods-item group holding only the country-of-origin picker, followed by the
 * controller's document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class CountryOriginUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public CountryOriginUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public CountryOriginUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("KilmesSalisH");
        base.InitializeComponents();

            Add(controller.CountryOfOriginPicker, new Rectangle(5, 20, 30, 19));

            // y 39 is the picker row's bottom (20 + 19); x 106 lies well right of the picker's end
            // at 35.
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(106, 39, 2, 2));
        }
}
}
