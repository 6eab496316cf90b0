/*
 * Places the three S50 boxes over the smgs12a bitmap and gives the controller a tab order of just
 * S50P1 followed by S50P2.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class Smgs12aUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<SmgsDocumentUiModelController>
    {
        public Smgs12aUiModelDecriptor(SmgsDocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.smgs12a;
            
            Add(controller.S50P1TextBox, new Rectangle(  1, 15, 80, 20));
            Add(controller.S50P2TextBox, new Rectangle(  1, 35, 104, 20));
            // S50Nr sits at x 82 to 104, just right of S50P1 and above the wider S50P2. It is not
            // in the tab list below.
            Add(controller.S50NrTextBox,   new Rectangle( 82, 14, 23, 20));

            controller.SetTabStops(new System.Collections.Generic.List<IUiControl>()
            {
                controller.S50P1TextBox,
                controller.S50P2TextBox
            });
        }
    }
}
