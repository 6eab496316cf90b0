/*
 * Lays out the BDK document form by placing nine sub-descriptors at fixed Point positions once the
 * base components are set up. Two of them receive sub-controllers taken from the
 * BdDocumentUiModelController, and the rest receive the controller itself.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Core.Document;
using System.Drawing;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Customs.Bdk
{
    public class BdkDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<BdDocumentUiModelController>
    {
        public BdkDocumentUiModelDescriptor(BdDocumentUiModelController controller) : base(controller)
        {
        }

        public BdkDocumentUiModelDescriptor()
        { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // The left column sits at x 0 and the right at x 400 or 475; Preke14 at y 501 sits
            // below Preke12 at y 465 in the right column.
            Add(new Bnd12UiModelDecriptor(controller.Bnd12UiModelController), new Point(400, 0));

            Add(new Bnd11UiModelDecriptor(controller), new Point(0, 0));
            Add(new Bnd14UiModelDecriptor(controller), new Point(0, 258));

            Add(new Preke12UiModelDecriptor(controller), new Point(475, 465));

            Add(new Preke11UiModelDecriptor(controller), new Point(0, 465));
            
            Add(new Preke13UiModelDecriptor(controller), new Point(0, 596));
            Add(new Preke14UiModelDecriptor(controller), new Point(475, 501));

            // Bnd21 is built from the Bnd11 sub-controller rather than the whole controller, and
            // it shares the row at y 693 with Bnd22.
            Add(new Bnd21UiModelDecriptor(controller.Bnd11UiModelController), new Point(0, 693));
            Add(new Bnd22UiModelDecriptor(controller), new Point(400, 693));
        }
    }
}
