/*
 * Lays out the first part of the Eur2a page: a background bitmap with Isdreik and Psalyg text
 * boxes at fixed pixel rectangles, all 719 px wide starting at x = 10. Only the seven Psalyg boxes
 * are registered as tab stops.
 */
namespace Fendezo.Muitine.Customs.Eur1.Eur12a
{
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Muitine.Resources;
    using System.Drawing;

    public class Eur2a21UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<Eur1DocumentUiModelController>
    {
        public Eur2a21UiModelDecriptor(Eur1DocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // The rectangles below are positioned to match this bitmap, so changing the image
            // means rechecking every coordinate.
            BackgroundImage = BitmapResources.eurdoc21;

            // The two Isdreik rows sit directly on top of each other: 66 + 21 = 87.
            Add(controller.Isdreik1TextBox, new Rectangle(10, 66, 719, 21));
            Add(controller.Isdreik2TextBox, new Rectangle(10, 87, 719, 21));

            // The seven Psalyg rows step alternately by 22 and 21 px (129, 151, 172, 194, 215,
            // 237, 258), so the last row ends at 279.
            Add(controller.Psalyg1TextBox, new Rectangle(10, 129, 719, 21));
            Add(controller.Psalyg2TextBox, new Rectangle(10, 151, 719, 21));
            Add(controller.Psalyg3TextBox, new Rectangle(10, 172, 719, 21));
            Add(controller.Psalyg4TextBox, new Rectangle(10, 194, 719, 21));
            Add(controller.Psalyg5TextBox, new Rectangle(10, 215, 719, 21));
            Add(controller.Psalyg6TextBox, new Rectangle(10, 237, 719, 21));
            Add(controller.Psalyg7TextBox, new Rectangle(10, 258, 719, 21));

            // The Isdreik boxes are left out of this tab-stop list; only Psalyg1 to Psalyg7 are
            // passed.
            controller.SetTabStops(new System.Collections.Generic.List<Klevas.Core.Controls.IUiControl>
            {
                controller.Psalyg1TextBox, controller.Psalyg2TextBox, controller.Psalyg3TextBox, controller.Psalyg4TextBox, controller.Psalyg5TextBox, controller.Psalyg6TextBox, controller.Psalyg7TextBox
            });
        }
    }
}
