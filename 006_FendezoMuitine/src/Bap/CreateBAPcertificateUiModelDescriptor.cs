/*
 * Lays out the certificate screen as a series of numbered instruction steps, taking its
 * interactive controls from the controller. Each step is a caption followed by that step's
 * controls and then a group or line break. The register step, and with it the register button, is
 * added only when the data source kind is not EXEMPTION. The last item is an italic note.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.MDAS;
using System.Drawing;
using System.Text;
using Fendezo.Muitine.Mdas;
using Fendezo.Muitine.Bap;


namespace Fendezo.Muitine.Bap
{
    public class CreateBAPcertificateUiModelDescriptor : UiModelDescriptor<CreateBAPcertificateUiModelController>
    {
        /// <summary>
        /// Builds its own controller through the controller's parameterless constructor.
        /// </summary>
        public CreateBAPcertificateUiModelDescriptor() : this(new CreateBAPcertificateUiModelController())
        {
        }

        public CreateBAPcertificateUiModelDescriptor(CreateBAPcertificateUiModelController controller) : base(controller)
        {

        }

        protected override void InitializeComponents()
        {

            Add(GetCaptionBox(Klevas.Lang.GetString("1Iveskitesertifikatui")), false)
                .Add(controller.NameTextBox, false)
                .Add(new UiModelNextLine(), false);
            Add("", 1, false)
                .Add(controller.SurnameTextBox, false)
                .Add(new UiModelNextLine(), false)
                .Add("", 1, false)
                .Add(controller.EmailTextBox, false)
                .Add(new UiModelGroupSimple(), false);

            // Step 2 puts the generate button beside the drag icon. This is the first read of
            // IconDragBox, so it is where the icon's default colour is captured.
            Add(GetCaptionBox(Klevas.Lang.GetString("2Spauskite")), false)
                .Add(controller.CreateCsrFileButton, false)
                .Add(controller.IconDragBox, false)
                .Add(new UiModelGroupSimple(), false);

            // Both the path box and the copy icon start hidden and are shown by CreateCsrFile when
            // it succeeds.
            Add(GetCaptionBox(Klevas.Lang.GetString("3SugeneruotasFailas")), false)
                .Add(controller.LinkTextBox, false)
                .Add(controller.CopyToClipboardLink, false)
                .Add(new UiModelGroupSimple(), false)
                .Add(GetCaptionBox(Klevas.Lang.GetString("IkopijuokiteClipboard")), false)
                .Add(new UiModelGroupSimple(), false);

            Add(GetCaptionBox(Klevas.Lang.GetString("4Atsidarykite")), false)
                .Add(controller.BAPlinkBox, false)
                .Add(GetCaptionBox(Klevas.Lang.GetString("Portala")), false)
                .Add(new UiModelGroupSimple(), false);

            Add(GetCaptionBox(Klevas.Lang.GetString("5prisijunkitenaudodamiElektroninius")), false)
                .Add(new UiModelNextLine(), false);

            Add(GetCaptionBox(Klevas.Lang.GetString("6spauskiteGeneruoti")), false)
                .Add(new UiModelGroupSimple(), false);

            Add(GetCaptionBox(Klevas.Lang.GetString("7spauskiteMygtuka")), false)
                .Add(new UiModelGroupSimple(), false);

            Add(GetCaptionBox(Klevas.Lang.GetString("8atsisiuskiteSertifikata")), false)
                .Add(new UiModelNextLine(), false);
            // Making a new Font from the existing one keeps its family and size and changes only
            // the style to italic.
            var tempLabelBox = GetCaptionBox(Klevas.Lang.GetString("8atsisiuskiteSertifikataRemarks"));
            tempLabelBox.Font = new Font(tempLabelBox.Font, FontStyle.Italic);
            Add(tempLabelBox, false)
                .Add(new UiModelGroupSimple(), false);

            Add(GetCaptionBox(Klevas.Lang.GetString("9nurodykiteSertifikata")), false)
                .Add(controller.CertificatePicker, false)
                .Add(new UiModelGroupSimple(), false);

            // For the EXEMPTION kind, this step is left out. The button's Lazy is then never read,
            // so the button is never created and registration cannot be started from this screen.
            if (controller.DataSource.DataKind!=RepresentativeDataKind.EXEMPTION)
            {
                Add(GetCaptionBox(Klevas.Lang.GetString("10RegisterCertInMDASandStorage")), false)
                .Add(controller.RegisterAndAttachCertificateButton, false)
                .Add(new UiModelGroupSimple(), false);
            }
            Add(new UiModelGroupSimple(), false);

            var tempGroup = GetCaptionBox(Klevas.Lang.GetString("CertificateWillOnlyWorkOnThisPC"));
            tempGroup.Font = new Font(tempGroup.Font, FontStyle.Italic);
            Add(tempGroup)
                .Add(new UiModelNextLine(), false);

        }

        /// <summary>
        /// With the default arguments, the caption keeps the control's own font and colour. The
        /// font is replaced only when fontSize is above 0, so isFontBold has no effect on its own.
        /// For example, isFontBold set to true with fontSize 0 leaves the font unchanged.
        /// </summary>
        private IUiControl GetCaptionBox(string text, bool isFontBold = false, int fontSize = 0, Color? foreColor = null)
        {

            var control = Factory.UserInterface.TextBoxes.CaptionTextBox;
            control.Text = text;
            control.UiPadding = new UiPadding(3);

            var fontstyle = control.Font.Style;
            if (isFontBold)
                fontstyle = FontStyle.Bold;

            if (fontSize > 0)
                control.Font = new Font(control.Font.FontFamily, fontSize, fontstyle);

            control.ForeColor = foreColor ?? control.ForeColor;
            return control;
        }
    }
}
