/*
 * Lays out the Bnd23 document part: it picks the background bitmap, then adds the L2 and L14
 * buttons, the D50 header block, six D51 code pickers and the L0, D52, D53 and D54 groups at fixed
 * pixel rectangles. A few controls depend on the header's D001 code, the document kind and the
 * L0DDA value, all read once here. At the end the L0DDA, L0DAT and seal controls are removed from
 * tabbing, and for a TR document the six code pickers are handed to SetTabStops.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Resources;
using System.Drawing;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Bd
{
    public class Bnd23UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<BdDocumentUiModelController>
    {
        public Bnd23UiModelDecriptor(BdDocumentUiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // D001 values EK, TR or ST, or an export document whatever its D001, select Bnd23_ek;
            // every other case selects Bnd23_im.
            if (((string)controller.DataSource.Header.D001).InList("EK", "TR", "ST")
            ||
               ((DocumentGroup)controller.DataSource).DocumentKind == MuitineDocumentType.Export)
                BackgroundImage = BitmapResources.Bnd23_ek;
            else
                BackgroundImage = BitmapResources.Bnd23_im;

            Add(controller.Bnd23UiModelController.L2Button, new Rectangle(10, 12, 40, 15));
            Add(controller.Bnd23UiModelController.L14Button, new Rectangle(50, 12, 40, 15));

            /* Header */
            Add(controller.Bnd23UiModelController.D50.EoriNrTextBox, new Rectangle(180, 0, 170, 17));
            Add(controller.Bnd23UiModelController.D50Tir, new Rectangle(180, 17, 170, 17));
            Add(controller.Bnd23UiModelController.D50.Title1TextBox, new Rectangle(80, 33, 439, 17));
            Add(controller.Bnd23UiModelController.D50.AddressesWithTwoPreviewColsInOneRowContainer, new Rectangle(80, 50, 434, 17));
            Add(controller.Bnd23UiModelController.D50Container, new Rectangle(119, 67, 400, 17));
            Add(controller.Bnd23UiModelController.D50V, new Rectangle(119, 84, 140, 17));
            // The EORI box spans x 180 to 350, so the three 17-px buttons at 350, 367 and 384 sit
            // end to end right after it.
            Add(controller.Bnd23UiModelController.D50.LtButton, new Rectangle(350, 0, 17, 17));
            Add(controller.Bnd23UiModelController.D50.UzButton, new Rectangle(367, 0, 17, 17));
            Add(controller.Bnd23UiModelController.D50.DecButton, new Rectangle(384, 0, 17, 17));
            Add(controller.Bnd23UiModelController.D50D, new Rectangle(264, 84, 77, 17));
            /* Head part done*/

            Add(controller.Bnd23UiModelController.D511.CodePicker, new Rectangle(53, 102, 103, 21));
            // Together with D511 above, the pickers form one row at y 102, each 103 px wide with x
            // stepping by 122 from 53 to 663, which leaves a 19-px gap between them.
            Add(controller.Bnd23UiModelController.D512.CodePicker, new Rectangle(175, 102, 103, 21));
            Add(controller.Bnd23UiModelController.D513.CodePicker, new Rectangle(297, 102, 103, 21));
            Add(controller.Bnd23UiModelController.D514.CodePicker, new Rectangle(419, 102, 103, 21));
            Add(controller.Bnd23UiModelController.D515.CodePicker, new Rectangle(541, 102, 103, 21));
            Add(controller.Bnd23UiModelController.D516.CodePicker, new Rectangle(663, 102, 103, 21));

            // L0CNR is shown for every document kind except export, read from the Bd of the
            // sub-controller's data source.
            if (((DocumentGroup)((BDDocumentBase)controller.Bnd23UiModelController.DataSource).Bd).DocumentKind != MuitineDocumentType.Export)
                Add(controller.Bnd23UiModelController.L0CNR, new Rectangle(528, 18, 234, 21));

            Add(controller.Bnd23UiModelController.L0DRE, new Rectangle(72, 202, 414, 21));
            Add(controller.Bnd23UiModelController.L0DPS, new Rectangle(172, 223, 314, 21));
            Add(controller.Bnd23UiModelController.L0DPA, new Rectangle(172, 244, 314, 21));
            // The caption is added only when L0DDA is a temporary-import value that is not empty;
            // it ends at x 96, where the L0DDA box begins.
            if (controller.DataSource.Header.L0.L0DDA.IsTemporaryImport && !controller.DataSource.Header.L0.L0DDA.IsEmpty)
                Add(controller.GetDocumentCaption("Terminas (data):", 8, 0, null), new Rectangle(10, 266, 86, 21));
            Add(controller.Bnd23UiModelController.L0DDA, new Rectangle(96, 265, 85, 21));
            Add(controller.Bnd23UiModelController.L0DAT, new Rectangle(96, 286, 288, 21));
            Add(controller.Bnd23UiModelController.SealButton, new Rectangle(12, 234, 102, 17));

            Add(controller.Bnd23UiModelController.D52P, new Rectangle(494, 164, 27, 21));
            Add(controller.Bnd23UiModelController.D52NC_RN, new Rectangle(76, 144, 169, 21));
            Add(controller.Bnd23UiModelController.D52G, new Rectangle(263, 144, 227, 21));
            Add(controller.Bnd23UiModelController.D52S, new Rectangle(76, 165, 38, 21));
            Add(controller.Bnd23UiModelController.D52NC_PK, new Rectangle(160, 165, 43, 21));

            Add(controller.Bnd23UiModelController.D52PKCaption, new Rectangle(145, 169, 17, 14));
            Add(controller.Bnd23UiModelController.D52NCaption, new Rectangle(210, 171, 93, 14));
            Add(controller.Bnd23UiModelController.D52N, new Rectangle(325, 165, 165, 17));

            Add(controller.Bnd23UiModelController.D53K, new Rectangle(543, 165, 95, 21));

            Add(controller.Bnd23UiModelController.D54D, new Rectangle(689, 187, 85, 21));
            Add(controller.Bnd23UiModelController.D54V, new Rectangle(492, 198, 170, 21));
            Add(controller.Bnd23UiModelController.D54AT, new Rectangle(491, 239, 275, 21));
            Add(controller.Bnd23UiModelController.D54P, new Rectangle(491, 258, 275, 21));
            Add(controller.Bnd23UiModelController.D54A, new Rectangle(491, 277, 275, 21));

            // The TabStop changes run only when L0DDA exists, and that one check covers L0DAT and
            // the seal button too.
            if (controller.Bnd23UiModelController.L0DDA != null)
            {
                controller.Bnd23UiModelController.L0DDA.TabStop = false;
                controller.Bnd23UiModelController.L0DAT.TabStop = false;
                controller.Bnd23UiModelController.SealButton.TabStop = false;
            }

            // Only an exact TR code hands the six D51 pickers, in left-to-right order, to the
            // controller's SetTabStops.
            if ((string)controller.DataSource.Header.D001 == "TR")
                controller.SetTabStops(new System.Collections.Generic.List<IUiControl>() {
                    controller.Bnd23UiModelController.D511.CodePicker,
                    controller.Bnd23UiModelController.D512.CodePicker,
                    controller.Bnd23UiModelController.D513.CodePicker,
                    controller.Bnd23UiModelController.D514.CodePicker,
                    controller.Bnd23UiModelController.D515.CodePicker,
                    controller.Bnd23UiModelController.D516.CodePicker
                });
        }
    }
}
