/*
 * Lays out the second side of the SMGS document as two panels drawn over background images, each
 * placing text boxes owned by one shared SmgsDocumentUiModelController at fixed pixel rectangles.
 * The upper panel places its boxes, then builds its tab order from every control it added minus an
 * exclusion list. The lower panel passes an explicit tab-order list instead. The document
 * descriptor stacks the two panels vertically and hands both the same controller, so every box
 * shown is the controller's own instance.
 */
namespace Fendezo.Muitine.Customs.Smgs.Smgs2a {
    using System.Linq;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Muitine.Customs.BD;
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Muitine.Resources;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Fendezo.Klevas.Core.Application;

    /// <summary>
    /// Upper panel: header rows, package rows, a five-pair grid, a bottom row and a right-hand
    /// column, all on the smgs21 image.
    /// </summary>
    public class Smgs2a21UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<SmgsDocumentUiModelController> {
        
        public Smgs2a21UiModelDecriptor(SmgsDocumentUiModelController controller) : base(controller) { }
        
        protected override void InitializeComponents() {
            base.InitializeComponents();
            
            // The rectangles below are pixel positions over this image, so moving a box means
            // matching it to the printed grid.
            this.BackgroundImage = BitmapResources.smgs21;

            // Rows sit at y 18, 38 and 58, with columns at x 2, 233, 305, 345 and 404. S53S1 is
            // only 153 wide and ends at 155, leaving x 156 free for S53NR, which starts 2 px
            // higher.
            this.Add(this.controller.S53NRTextBox, new Rectangle(156, 16, 75, 21));
            this.Add(this.controller.S53S1TextBox, new Rectangle(2, 18, 153, 20));
            this.Add(this.controller.S53S2TextBox, new Rectangle(2, 38, 229, 20));
            this.Add(this.controller.S53S3TextBox, new Rectangle(2, 58, 229, 20));
            this.Add(this.controller.S60P1TextBox, new Rectangle(233, 18, 71, 20));
            this.Add(this.controller.S60P2TextBox, new Rectangle(233, 38, 71, 20));
            this.Add(this.controller.S60P3TextBox, new Rectangle(233, 58, 71, 20));
            this.Add(this.controller.S61K1TextBox, new Rectangle(305, 38, 39, 20));
            this.Add(this.controller.S61K2TextBox, new Rectangle(305, 58, 39, 20));
            this.Add(this.controller.S62I1TextBox, new Rectangle(345, 18, 58, 20));
            this.Add(this.controller.S62I2TextBox, new Rectangle(345, 38, 58, 20));
            this.Add(this.controller.S62I3TextBox, new Rectangle(345, 58, 58, 20));
            this.Add(this.controller.S63S1TextBox, new Rectangle(404, 38, 74, 20));
            this.Add(this.controller.S63S2TextBox, new Rectangle(404, 58, 74, 20));

            // The next three rows at y 79, 100 and 121 reuse the same column x positions. The two
            // S54 boxes start at x 79, so the left part of the image stays uncovered.
            this.Add(this.controller.S54NUOTextBox, new Rectangle(79, 79, 153, 20));
            this.Add(this.controller.S54IKITextBox, new Rectangle(79, 100, 153, 20));
            this.Add(this.controller.S60541TextBox, new Rectangle(233, 79, 71, 20));
            this.Add(this.controller.S60542TextBox, new Rectangle(233, 100, 71, 20));
            this.Add(this.controller.S60543TextBox, new Rectangle(233, 121, 71, 20));
            this.Add(this.controller.S61541TextBox, new Rectangle(305, 79, 39, 20));
            this.Add(this.controller.S61542TextBox, new Rectangle(305, 100, 39, 20));
            this.Add(this.controller.S61543TextBox, new Rectangle(305, 121, 39, 20));
            this.Add(this.controller.S62541TextBox, new Rectangle(345, 79, 58, 20));
            this.Add(this.controller.S62542TextBox, new Rectangle(345, 100, 58, 20));
            this.Add(this.controller.S62543TextBox, new Rectangle(345, 121, 58, 20));
            this.Add(this.controller.S63541TextBox, new Rectangle(404, 79, 74, 20));
            this.Add(this.controller.S63542TextBox, new Rectangle(404, 100, 74, 20));
            this.Add(this.controller.S63543TextBox, new Rectangle(404, 121, 74, 20));

            // Five pairs of a 32-wide box and a wider box, two pairs per row at x 117 and 272. The
            // fifth pair's second box is 262 wide: 164 + 262 = 426, the same right edge as 319 +
            // 107.
            this.Add(this.controller.S54PM11TextBox, new Rectangle(117, 142, 32, 19));
            this.Add(this.controller.S54PM12TextBox, new Rectangle(164, 142, 107, 19));
            this.Add(this.controller.S54PM21TextBox, new Rectangle(272, 142, 32, 19));
            this.Add(this.controller.S54PM22TextBox, new Rectangle(319, 142, 107, 19));
            this.Add(this.controller.S54PM31TextBox, new Rectangle(117, 162, 32, 19));
            this.Add(this.controller.S54PM32TextBox, new Rectangle(164, 162, 107, 19));
            this.Add(this.controller.S54PM41TextBox, new Rectangle(272, 162, 32, 19));
            this.Add(this.controller.S54PM42TextBox, new Rectangle(319, 162, 107, 19));
            this.Add(this.controller.S54PM51TextBox, new Rectangle(117, 182, 32, 19));
            this.Add(this.controller.S54PM52TextBox, new Rectangle(164, 182, 262, 19));
            
            // Added after the grid but placed at x 426, directly right of the row-142 pairs, so
            // its tab position follows the grid rather than its screen position.
            this.Add(this.controller.S54PM23TextBox, new Rectangle(426, 142, 52, 19));

            // The bottom row at y 210 is made of number/value pairs and single boxes, all excluded
            // from tab stops below.
            this.Add(this.controller.S641TextBox, new Rectangle(20, 210, 22, 19));
            this.Add(this.controller.S642TextBox, new Rectangle(43, 210, 69, 19));
            
            this.Add(this.controller.S651TextBox, new Rectangle(133, 210, 29, 19));
            this.Add(this.controller.S652TextBox, new Rectangle(163, 210, 68, 19));

            this.Add(this.controller.S66TextBox, new Rectangle(267, 210, 70, 19));

            this.Add(this.controller.S67TextBox, new Rectangle(379, 210, 60, 19));

            // The right-hand column at x 480 continues the rows from y 38 to 182; S82 sits lower
            // at 219.
            this.Add(this.controller.S701TextBox, new Rectangle(480, 38, 71, 19));
            this.Add(this.controller.S702TextBox, new Rectangle(480, 58, 71, 19));

            this.Add(this.controller.S741TextBox, new Rectangle(480, 79, 71, 19));
            this.Add(this.controller.S742TextBox, new Rectangle(480, 100, 71, 19));
            this.Add(this.controller.S743TextBox, new Rectangle(480, 121, 71, 19));
            this.Add(this.controller.S744TextBox, new Rectangle(480, 142, 71, 19));
            this.Add(this.controller.S745TextBox, new Rectangle(480, 163, 71, 19));

            this.Add(this.controller.S78TextBox, new Rectangle(480, 182, 71, 19));

            this.Add(this.controller.S82TextBox, new Rectangle(480, 219, 70, 19));

            // Copies every control added to this panel, in the order ControlsList enumerates them,
            // so the tab order follows the Add calls above. A new box added here joins the tab
            // order unless it is listed below.
            List<IUiControl> collection = new List<IUiControl>(this.ControlsList.Cast<IUiControl>());
            // Drops eleven controls: the S53 number, both S54 boxes, the whole bottom row, S78 and
            // S82.
            collection.RemoveAll(item => new IUiControl[] {
                controller.S53NRTextBox,
                controller.S54NUOTextBox,
                controller.S54IKITextBox,
                controller.S641TextBox,
                controller.S642TextBox,
                controller.S651TextBox,
                controller.S652TextBox,
                controller.S66TextBox,
                controller.S67TextBox,
                controller.S78TextBox,
                controller.S82TextBox
            }.Contains(item));
            // Only the filtered list goes to the shared controller. The lower panel makes its own
            // call with its own list.
            controller.SetTabStops(collection);
        }
    }
    
    /// <summary>
    /// Lower panel: nine stacked rows plus one large box, on the smgs25 image.
    /// </summary>
    public class Smgs2a25UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<SmgsDocumentUiModelController> {
        
        public Smgs2a25UiModelDecriptor(SmgsDocumentUiModelController controller) : base(controller) { }
        
        protected override void InitializeComponents() {
            base.InitializeComponents();
            
            this.BackgroundImage = BitmapResources.smgs25;

            // Nine identical 254×20 rows, each 20 px below the previous one, from y 17 to 177.
            this.Add(this.controller.S91Z1TextBox, new Rectangle(2, 17, 254, 20));
            this.Add(this.controller.S91Z2TextBox, new Rectangle(2, 37, 254, 20));
            this.Add(this.controller.S91Z3TextBox, new Rectangle(2, 57, 254, 20));
            this.Add(this.controller.S91Z4TextBox, new Rectangle(2, 77, 254, 20));
            this.Add(this.controller.S91Z5TextBox, new Rectangle(2, 97, 254, 20));
            this.Add(this.controller.S91Z6TextBox, new Rectangle(2, 117, 254, 20));
            this.Add(this.controller.S91Z7TextBox, new Rectangle(2, 137, 254, 20));
            this.Add(this.controller.S91Z8TextBox, new Rectangle(2, 157, 254, 20));
            this.Add(this.controller.S91Z9TextBox, new Rectangle(2, 177, 254, 20));
            
            // A single 366×60 box starting at x 257, just past the rows' right edge (2 + 254). It
            // is not in the tab list below.
            this.Add(this.controller.S871TextBox, new Rectangle(257, 16, 366, 60));
            // An explicit list is used here instead of filtering ControlsList, so only the nine
            // rows are passed, in top-to-bottom order.
            controller.SetTabStops(new List<IUiControl>() { 
                controller.S91Z1TextBox,
                controller.S91Z2TextBox,
                controller.S91Z3TextBox,
                controller.S91Z4TextBox,
                controller.S91Z5TextBox,
                controller.S91Z6TextBox,
                controller.S91Z7TextBox,
                controller.S91Z8TextBox,
                controller.S91Z9TextBox
             });
        }
    }

    /// <summary>
    /// Root descriptor that composes the two panels into one page.
    /// </summary>
    public class Smgs2aDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<SmgsDocumentUiModelController> {
        
        /// <summary>
        /// Klasės konstruktorius
        /// </summary>
        public Smgs2aDocumentUiModelDescriptor(SmgsDocumentUiModelController controller) : base(controller) {
        }
        
        /// <summary>
        /// Tuščias klasės konstruktorius kuris kviečiamas forma kuri pagrinde buvo šios klasės dizaineris
        /// pradiniam formos kraunimui
        /// </summary>
        public Smgs2aDocumentUiModelDescriptor() {
        }
        
        /// <summary>
        /// Metodas inicializuojantis klasėje esančius kompanentus
        /// </summary>
        protected override void InitializeComponents() {
            base.InitializeComponents();
            // Both panels receive this descriptor's controller, so their boxes are the same
            // instances the form works with. The Point gives each panel's offset within the page.
            this.Add((IUiModelMember)(new Smgs2a21UiModelDecriptor(this.controller)), new Point(0, 0));
            // The upper panel's lowest box ends at 219 + 19 = 238, so starting the lower panel at
            // y 243 leaves a 5 px gap.
            this.Add((IUiModelMember)(new Smgs2a25UiModelDecriptor(this.controller)), new Point(0, 243));
        }
    }
}
