/*
 * Lays out a bordered goods-item group with the code box and KodasLink side by side, then the
 * document caption control.
 */
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.IMdas.List;

namespace Fendezo.Muitine.IMdas.Descriptors
{
public class KpnUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
    public KpnUiModelDescriptor(HxGoodItemUiModelController controller) : base(controller) { }

     public KpnUiModelDescriptor() : base() { }

    protected override void InitializeComponents()
        {
        this.Caption= Fendezo.Klevas.Lang.GetString("PrekesKodas");
        base.InitializeComponents();

            Add(controller.CodeTextBox, new Rectangle(2, 20, 80, 19));
            Add(controller.KodasLink, new Rectangle(84, 20, 8, 19));

            // x 94 is two past KodasLink's end (84 + 8); y 39 is the row's bottom (20 + 19).
            Add(controller.GetDocumentCaption("  ", 1), new Rectangle(94, 39, 2, 2));
        }
}
}
