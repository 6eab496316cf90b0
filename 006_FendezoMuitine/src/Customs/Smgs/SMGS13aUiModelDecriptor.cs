/*
 * Positions nine S14 to S19 boxes at fixed pixel rectangles over the smgs13a bitmap, then gives
 * the controller a tab order limited to the two S14VZ and two S15SZ boxes. The S16P, S17P1, S17P2,
 * S18R and S19S boxes are placed but left out of that list.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class Smgs13aUiModelDecriptor : MuitineDocumentPartUiModelDescriptor<SmgsDocumentUiModelController>
    {
        public Smgs13aUiModelDecriptor(SmgsDocumentUiModelController controller) : base(controller)
        {
        }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.smgs13a;
            
            // S14VZ and S15SZ each take two 16 pixel lines, the second directly below the first (y
            // 13 and 29). They sit in side by side columns starting at x 7 and x 300.
            Add(controller.S14VZTextBox,    new Rectangle(  7,  13, 281, 16));
            Add(controller.S14VZ2TextBox,new Rectangle(7, 29, 281, 16));
            Add(controller.S15SZTextBox,  new Rectangle(300,  13, 279, 16));
            Add(controller.S15SZ2TextBox, new Rectangle(300,  29, 279, 16));
            Add(controller.S16PTextBox,  new Rectangle(586, 19, 179, 19));
            Add(controller.S17P1TextBox,  new Rectangle( 96, 62, 44, 19));
            Add(controller.S17P2TextBox,  new Rectangle(196, 62, 44, 19));
            Add(controller.S18RTextBox,   new Rectangle(348, 63, 130, 19));
            Add(controller.S19STextBox,   new Rectangle(625, 63, 140, 19));

            controller.SetTabStops(new System.Collections.Generic.List<IUiControl>()
            {
                controller.S14VZTextBox,
                controller.S14VZ2TextBox,
                controller.S15SZTextBox,
                controller.S15SZ2TextBox
            });
        }
    }
}
