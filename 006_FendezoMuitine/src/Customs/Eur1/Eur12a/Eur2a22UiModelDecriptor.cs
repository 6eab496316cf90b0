/*
 * Lays out the second part of the Eur2a page over its own background bitmap. Eight Pdokum rows
 * fill the top at full width; below them Pvieta, Pdata and Pparas are placed in narrower
 * rectangles. Only the Pdokum boxes are registered as tab stops.
 */
namespace Fendezo.Muitine.Customs.Eur1.Eur12a
{
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Muitine.Resources;
    using System.Drawing;

    public class Eur2a22UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<Eur1DocumentUiModelController>
    {
        public Eur2a22UiModelDecriptor(Eur1DocumentUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            BackgroundImage = BitmapResources.eurdoc22;

            // The Pdokum rows step alternately by 21 and 22 px (16, 37, 59, 80, 102, 123, 145,
            // 166), each 719 px wide from x = 10.
            Add(controller.Pdokum1TextBox, new Rectangle(10, 16, 719, 21));
            Add(controller.Pdokum2TextBox, new Rectangle(10, 37, 719, 21));
            Add(controller.Pdokum3TextBox, new Rectangle(10, 59, 719, 21));
            Add(controller.Pdokum4TextBox, new Rectangle(10, 80, 719, 21));
            Add(controller.Pdokum5TextBox, new Rectangle(10, 102, 719, 21));
            Add(controller.Pdokum6TextBox, new Rectangle(10, 123, 719, 21));
            Add(controller.Pdokum7TextBox, new Rectangle(10, 145, 719, 21));
            Add(controller.Pdokum8TextBox, new Rectangle(10, 166, 719, 21));

            // Pvieta and Pdata share the row at y = 254: Pvieta spans x 280 to 530 and Pdata
            // starts at 533, leaving a 3 px gap.
            Add(controller.PvietaTextBox, new Rectangle(280, 254, 250, 21));

            Add(controller.PdataTextBox, new Rectangle(533, 254, 85, 21));

            // Pparas sits on its own row at y = 293, 39 px below the Pvieta and Pdata row.
            Add(controller.PparasTextBox, new Rectangle(280, 293, 333, 21));

            // Only Pdokum1 to Pdokum8 go into the tab-stop list; Pvieta, Pdata and Pparas are not
            // included.
            controller.SetTabStops(new System.Collections.Generic.List<Klevas.Core.Controls.IUiControl>
            {
                controller.Pdokum1TextBox, controller.Pdokum2TextBox, controller.Pdokum3TextBox, controller.Pdokum4TextBox, controller.Pdokum5TextBox, controller.Pdokum6TextBox, controller.Pdokum7TextBox, controller.Pdokum8TextBox
            });
        }

    }
}
