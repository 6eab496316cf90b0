/*
 * Lays out the BD document screen by placing section descriptors at fixed pixel points. Each
 * descriptor is built on either one section controller or the whole BdDocumentUiModelController.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Bd.Bnd22;
using Fendezo.Muitine.Customs.Bd.Bnd23;
using Fendezo.Muitine.Customs.Bd.Bis;
using Fendezo.Muitine.Customs.Bdk;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bd
{

    public class BdDocumentUiModelDescriptor : Core.Document.MuitineDocumentUiModelDescriptor<BdDocumentUiModelController>
    {
        public BdDocumentUiModelDescriptor(BdDocumentUiModelController controller):base(controller)
        {
        }

        public BdDocumentUiModelDescriptor()
        {
        }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            
            // In the top block, Bnd11 sits at the origin, Bnd12 beside it at x 400, and Bnd14
            // under Bnd12 at y 122.
            this.Add(new Bnd12UiModelDecriptor(controller.Bnd12UiModelController),new Point(400, 0));
            this.Add(new Bnd11UiModelDecriptor(controller.Bnd11UiModelController), new Point(0, 0));
            this.Add(new Bnd14UiModelDecriptor(controller.Bnd14UiModelController), new Point(400, 122));

            // Six BIS descriptors share one BIS goods controller, and their rows are offsets from
            // y 428. For example, Bis13 sits at 428 + 153 = 581 and Bis15 at 428 + 239 = 667.
            Add(new Bis.Bis12UiModelDecriptor(controller.BdBisDocumentUiModelController), new Point(475, 428));
            Add(new Bis.Bis11UiModelDecriptor(controller.BdBisDocumentUiModelController), new Point(0, 428));
            Add(new Bis.Bis13UiModelDecriptor(controller.BdBisDocumentUiModelController), new Point(0, 428 + 153));
            Add(new Bis.Bis14UiModelDecriptor(controller.BdBisDocumentUiModelController), new Point(475, 428 + 34));
            Add(new Bis.Bis15UiModelDecriptor(controller.BdBisDocumentUiModelController), new Point(0, 428 + 239));
            Add(new Bis.Bis16UiModelDecriptor(controller.BdBisDocumentUiModelController), new Point(34, 428 + 239));

            // These two take the whole document controller rather than a section controller. Bnd22
            // shares the y 667 row with Bis15 and Bis16.
            Add(new Bnd22UiModelDecriptor(controller), new Point(401, 428 + 239));
            Add(new Bnd23UiModelDecriptor(controller), new Point(0, 860));

        }
    }
}
