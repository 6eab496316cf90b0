/*
 * Builds the panel for one goods item by placing child descriptors at fixed pixel points, all
 * sharing the same controller or one of its sub-controllers. The top band, at y = 0, starts with
 * the item number and commodity code. Which fields follow depends on the document kind of the
 * controller's data source. Below that band sit the goods description box and four document blocks
 * in a two-by-two grid. The panel sizes itself to fit these children.
 */
using System.Drawing;
using Fendezo.Muitine.IMdas.Descriptors;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.IMdas.List
{

    public class HxGoodItemUiModelDescriptor : HxDocumentGroupUiModelDescriptor<HxGoodItemUiModelController>
    {
        #region Constructors

        public HxGoodItemUiModelDescriptor(HxGoodItemUiModelController controller): base(controller)
        {
        }

        public HxGoodItemUiModelDescriptor() { }

        #endregion

        #region UiModelDescriptor implementation

        /// <summary>
        /// X offsets grow from left to right along the top band, so a new child there must be given
        /// a free x range.
        /// </summary>
        protected override void InitializeComponents()
        {
            Add(new PrekesNrUiModelDescriptor(controller), new Point(0, 0));
            Add(new KpnUiModelDescriptor(controller), new Point(30, 0));
            // MDT documents show type of goods, country of origin, postal values and net mass.
            // Every other kind shows value, costs, mass and unit instead. Both branches put duties
            // and taxes at x = 560.
            if (controller.DataSource.DocumentKind == MuitineDocumentType.MDT)
            {
                Add(new TypeOfGoodsUiModelDescriptor(controller), new Point(125, 0));                
                Add(new CountryOriginUiModelDescriptor(controller), new Point(231, 0));
                Add(new PostalValuesUiModelDescriptor(controller), new Point(337, 0));
                Add(new NetoUiModelDescriptor(controller), new Point(470, 0));
                Add(new DutiesAndTaxesUiModelDescriptor(controller.TaxBaseInfoController), new Point(560, 0));
            }
            else
            {
                // The non-MDT fields sit at x 125, 235, 345 and 470, not on the MDT offsets.
                Add(new VerteUiModelDescriptor(controller), new Point(125, 0));
                Add(new CostsUiModelDescriptor(controller), new Point(235, 0));                
                Add(new MassUiModelDescriptor(controller), new Point(345, 0));                
                Add(new UnitUiModelDescriptor(controller), new Point(470, 0));                
                Add(new DutiesAndTaxesUiModelDescriptor(controller.TaxBaseInfoController), new Point(560, 0));
            }
            // Packaging and procedure close the top band whatever the document kind.
            Add(new HxPackagingUiModelDescriptor(controller.PackagingController), new Point(731, 0));
            Add(new ProcedureUiModelDescriptor(controller), new Point(806, 0));
            // The description box fills 460 by 83 pixels at (2, 48), the left side of the second
            // band. The previous-document and support blocks then start at x = 470, just right of
            // its edge.
            Add(GetDocCaptionLabel(Lang.GetString("PrekesAprasymas"), controller.DescriptionOfGoodsTextBox), new Rectangle(2, 48, 460, 83));
            Add(new HxPreviousDocumentUiModelDescriptor(controller.PreviousDocumentController), new Point(470, 43));
            Add(new HxTransportUiModelDescriptor(controller.TransportDocumentController), new Point(680, 43));
            Add(new HxSupportUiModelDescriptor(controller.SupportingDocumentController), new Point(470, 89));
            Add(new HxInformationUiModelDescriptor(controller.AdditionalInformationController), new Point(680, 89));
        }

        /// <summary>
        /// AutoSize is set after the base builds the control, so the panel grows to hold every
        /// placed child.
        /// </summary>
        public override IUiControl GetControl()
        {
            IUiControl  panel = base.GetControl();
            panel.AutoSize = true;
            return panel;
        }


        /// <summary>
        /// A custom border panel is used as the container that holds the placed children.
        /// </summary>
        protected override IUiContainer CreateContainerControl()
        {
            return Factory.UserInterface.Containers.CustomBorderPanel;
        }

        #endregion
    }
}
