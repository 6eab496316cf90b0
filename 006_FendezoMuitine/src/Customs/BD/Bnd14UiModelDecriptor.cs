/*
 * Places the controls of one BD document part over a background bitmap, each at a fixed pixel
 * rectangle of x, y, width and height. The bitmap and several controls depend on the header's D001
 * code, its document kind, the BD kind and the continuity flag, all read once when the components
 * are built. Most controls come from the controller itself and the top group from its
 * ResponsibleControls, and three controls are taken out of the Tab order at the end.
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
    public class Bnd14UiModelDecriptor : MuitineDocumentPartUiModelDescriptor<Bnd14UiModelController>
    {
        public Bnd14UiModelDecriptor(Bnd14UiModelController controller) : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // D001 values IM, TR or ST select Bnd14_im; any other value selects Bnd14_ek.
            if (((string)controller.DataSource.Header.D001).InList("IM", "TR", "ST"))
                BackgroundImage = BitmapResources.Bnd14_im;
            else
                BackgroundImage = BitmapResources.Bnd14_ek;

            Add(controller.ResponsibleControls.EoriNrTextBox, new Rectangle(184, 1, 168, 16));
            Add(controller.ResponsibleControls.LtButton, new Rectangle(352, 1, 17, 17));
            Add(controller.ResponsibleControls.CopyD28Button, new Rectangle(6, 12, 50, 15));
            Add(controller.ResponsibleControls.CopyD14Button, new Rectangle(56, 12, 50, 15));
            Add(controller.ResponsibleControls.Title1TextBox, new Rectangle(45, 34, 321, 17));
            Add(controller.ResponsibleControls.AddressesWithOnePreviewRowContainer, new Rectangle(45, 51, 321, 17));
            Add(controller.D10TextBox, new Rectangle(2, 80, 45, 21));
            Add(controller.D11TextBox, new Rectangle(73, 80, 45, 21));
            // The MifButton is left out only when Ds4 holds 6; if DataSource or Header is null the
            // comparison becomes null != 6, which is true, so the button is added.
            if (controller?.DataSource?.Header?.Ds4.Value != 6)
                Add(controller.MifButton, new Rectangle(163, 82, 42, 17));
            Add(controller.D12TextBox, new Rectangle(207, 81, 110, 21));

            // D15PTextBox, like D17PTextBox further down, appears only for a Tripartite BD in a
            // continuity procedure; a null continuity flag counts as false.
            if (controller?.DataSource?.BdKind == CustomsDocumentKind.Tripartite &&
                (controller?.DataSource?.IsContinuityProcedure ?? false))
                Add(controller.D15PTextBox, new Rectangle(1, 115, 183, 21));

            Add(controller.D15APicker, new Rectangle(196, 114, 48, 21));
            // Clear links are added only when D001 is not ST and the document is not an export;
            // the D15A link takes the same rectangle as D15APicker.
            if (controller?.DataSource?.Header?.D001.Value != "ST"
                && controller?.DataSource?.Header.DocumentKind != MuitineDocumentType.Export)
            {
                Add(controller.D15AClearLink, new Rectangle(196, 114, 48, 21));
                Add(controller.D17AClearLink, new Rectangle(293, 114, 48, 21));
            }

            // For a non-export From BD, D17APicker shrinks to 42 px at x 284 so that
            // RegionOfDestinationPicker fits at x 328; otherwise the picker keeps x 293 and width
            // 48.
            if (controller?.DataSource?.Header.DocumentKind != MuitineDocumentType.Export &&
                controller?.DataSource?.BdKind == CustomsDocumentKind.From)
            {
                Add(controller.D17APicker, new Rectangle(284, 114, 42, 21));
                Add(controller.RegionOfDestinationPicker, new Rectangle(328, 114, 43, 21));
            }
            else
            {
                Add(controller.D17APicker, new Rectangle(293, 114, 48, 21));
            }

            Add(controller.D16KPicker, new Rectangle(2, 149, 40, 21));
            Add(controller.D16PTextBox, new Rectangle(38, 149, 146, 21));
            if (
                controller?.DataSource?.BdKind == CustomsDocumentKind.Tripartite &&
                (controller?.DataSource?.IsContinuityProcedure ?? false)
                )
                Add(controller.D17PTextBox, new Rectangle(185, 149, 179, 21));

            Add(controller.CopyD20FromD2Button, new Rectangle(120, 171, 50, 15));
            Add(controller.CopyD20FromD8Button, new Rectangle(170, 171, 50, 15));

            Add(controller.D20KPicker, new Rectangle(1, 183, 46, 20));
            Add(controller.D20PTextBox, new Rectangle(49, 183, 286, 20));
            Add(controller.D20VTextBox, new Rectangle(337, 183, 27, 20));

            Add(controller.D22VTextBox, new Rectangle(0, 216, 50, 21));
            Add(controller.D22BTextBox, new Rectangle(51, 216, 110, 21));
            Add(controller.ActualSumCountButton, new Rectangle(162, 216, 16, 20));
            Add(controller.D23TextBox, new Rectangle(185, 216, 145, 21));
            Add(controller.D24Picker, new Rectangle(335, 216, 38, 21));

            Add(controller.CopyD28FromD02Button, new Rectangle(6, 249, 50, 15));
            Add(controller.CopyD28FromD14Button, new Rectangle(56, 249, 50, 15));
            Add(controller.D28STextBox, new Rectangle(192, 241, 174, 21));
            Add(controller.D28B1TextBox, new Rectangle(45, 264, 321, 21));
            Add(controller.D28B2TextBox, new Rectangle(45, 285, 321, 21));
            Add(controller.D28KTextBox, new Rectangle(285, 285, 81, 21));



            // Setting TabStop to false takes these three controls out of keyboard tabbing while
            // they stay on the form.
            controller.D23TextBox.TabStop = false;
            controller.CopyD20FromD2Button.TabStop = false;
            controller.CopyD20FromD8Button.TabStop = false;
        }
    }
}
