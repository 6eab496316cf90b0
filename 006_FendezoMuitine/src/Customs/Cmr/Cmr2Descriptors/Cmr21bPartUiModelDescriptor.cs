/*
 * Places the C04 date and text boxes in a left column and the C03 boxes in a right column over
 * this part's background image. In each column the date box sits alone on the first row at y=16.
 * It is only 81 wide and pushed right, to x=267 and x=644. The text rows follow below it at y=37,
 * 58 and 79.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System.Drawing;
using Fendezo.Muitine.Resources;

namespace Fendezo.Muitine.Customs.Cmr.Cmr2Descriptors
{
    public class Cmr21bPartUiModelDescriptor : MuitineDocumentPartUiModelDescriptor<CmrDocumentUiModelController>
    {
        public Cmr21bPartUiModelDescriptor(CmrDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();


            BackgroundImage = BitmapResources.CmrPart21b;

            Add(controller.C04DDateBox, new Rectangle(267, 16, 81, 21));
            Add(controller.C04VTextBox, new Rectangle(31, 37, 345, 21));
            Add(controller.C04PAPTextBox, new Rectangle(31, 58, 345, 21));
            Add(controller.C04STextBox, new Rectangle(31, 79, 345, 21));

            Add(controller.C03DDateBox, new Rectangle(644, 16, 81, 21));

            Add(controller.C03Controls.Address1PlainTextBox, new Rectangle(408, 37, 360, 21));
            Add(controller.C03PAPTextBox, new Rectangle(408, 58, 360, 21));
            Add(controller.C03Controls.Address2PlainTextBox, new Rectangle(408, 79, 360, 21));


        }
    }
}
