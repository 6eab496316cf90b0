/*
 * Builds the goods page of the editor. For each of the first MAX_GOODS_IN_FORM goods in the
 * document, it adds three text boxes as one row, and each row sits 21 pixels below the previous
 * one. It then sets the tab order from the controls it has added.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.Customs.ATR.Print;
using Fendezo.Muitine.Customs.BD;
using System.Data;
using System.Linq;

namespace Fendezo.Muitine.Customs.ATR
{
    public class Atr2PartUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<AtrDocumentUiModelController>
    {
        public Atr2PartUiModelDecriptor(AtrDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            this.BackgroundImage = BitmapResources.atrdoc12;

            // The goods are read from the controller's data source at initialization time.
            AtrDocument document = controller.DataSource;


            int i = 0;

            // The document must hold at least MAX_GOODS_IN_FORM goods, because List.GetRange
            // throws when the requested range runs past the end of the list.
            foreach (AtrGood g in document.Goods.ToList().GetRange(0, document.MAX_GOODS_IN_FORM))
            {
                // The second argument to GetGoodsTextBox equals the width of the rectangle the box
                // is placed in (101, 474, 176).
                this.Add(controller.GetGoodsTextBox(g.A09.A09N, 101), new System.Drawing.Rectangle(10, 55 + i, 101, 21));
                this.Add(controller.GetGoodsTextBox(g.A10.A10P, 474), new System.Drawing.Rectangle(113, 55 + i, 474, 21));
                this.Add(controller.GetGoodsTextBox(g.A11.A11B, 176), new System.Drawing.Rectangle(589, 55 + i, 176, 21));

                // With this offset, good k is placed at y = 55 + 21k, so the third good (k = 2)
                // lands at y 97.
                i += 21;
            }

            // This skips the first two ControlsList entries, which precede the goods boxes, and
            // passes all goods boxes in row order, three per good.
            this.controller.SetTabStops(this.ControlsList.Cast<IUiControl>().ToList().GetRange(2, this.ControlsList.Count - 2));


        }



    }
}
