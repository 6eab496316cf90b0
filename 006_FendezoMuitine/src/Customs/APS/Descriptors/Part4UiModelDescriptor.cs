/*
 * Lays out the vehicle-details section of the APS document form. After the base setup, it places
 * the controller's input controls and localized label tooltips at fixed pixel rectangles. Every
 * control used must already exist on the controller passed in. In the left column, labels mostly
 * sit at x 10 and inputs at x 310. In the right column, labels sit between x 530 and 560 and
 * inputs at x 600; those inputs are 128 wide, so they end at x 728. Rows step down by about 23
 * pixels, from y 28 to y 168.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using System.Drawing;

namespace Fendezo.Muitine.Customs.APS.Descriptors
{
    /// <summary>
    /// Eiga 4-4-1
    /// </summary>
    public class Part4UiModelDescriptor : BorderUiModelDescriptor
    {
        public Part4UiModelDescriptor(ApsDocumentUiModelController controller) : base(controller)
        {
        }

        public Part4UiModelDescriptor() : base() { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // The section heading runs 650 wide at y 5, above the first field row at y 28.
            Add(controller.GetDocumentCaption(Lang.GetString("PardavejasParduoda"), 10, 0), new Rectangle(10, 5, 650, 25));

            Add(controller.GetDocumentToolTip(Lang.GetString("MarkePavadinimas")), new Rectangle(10, 28, 245, 21));
            // The mark box is 418 wide, from x 310 to 728, so it spans both columns where the rows
            // below split into two fields.
            Add(controller.MarkTextBox, new Rectangle(310, 28, 418, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("DeklaravimoKodas")), new Rectangle(10, 52, 260, 21));
            Add(controller.SdkTextBox, new Rectangle(310, 52, 220, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("Metai")), new Rectangle(560, 52, 40, 21));
            Add(controller.YearTextBox, new Rectangle(600, 52, 128, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("ValstybinisNumeris")), new Rectangle(10, 75, 140, 21));
            Add(controller.GetDocumentToolTip(Lang.GetString("Rida")), new Rectangle(560, 75, 30, 21));
            // The km unit label sits at x 704, just right of the mileage box added below, which
            // runs from x 600 to 700.
            Add(controller.GetDocumentToolTip(Lang.GetString("km")), new Rectangle(704, 75, 30, 21));

            Add(controller.RegNrTextBox, new Rectangle(310, 75, 220, 21));
            Add(controller.MileageTextBox, new Rectangle(600, 75, 100, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("TrPrRegDokSerijaNUmeris")), new Rectangle(10, 98, 150, 21));
            Add(controller.SeriesNumberTextBox, new Rectangle(310, 98, 220, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("Color_")), new Rectangle(550, 98, 40, 21));
            Add(controller.ColorTextBox, new Rectangle(600, 98, 128, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("IdentifikavimoNumeris")), new Rectangle(10, 121, 140, 21));
            Add(controller.IdentificationNrTextBox, new Rectangle(310, 121, 220, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("BendraMase")), new Rectangle(530, 121, 97, 21));
            Add(controller.MassTextBox, new Rectangle(600, 121, 128, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("DarbinisTuris")), new Rectangle(10, 145, 140, 21));
            Add(controller.VolumeTextBox, new Rectangle(310, 145, 220, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("Galingumas")), new Rectangle(530, 145, 57, 21));
            Add(controller.PowerTextBox, new Rectangle(600, 145, 128, 21));

            // This box is 20 tall and starts at y 168, while its label two lines down starts at y
            // 166.
            Add(controller.TrDocumentTextBox, new Rectangle(310, 168, 418, 20));
            Add(controller.GetDocumentToolTip(Lang.GetString("PateiktasDokumentas")), new Rectangle(10, 166, 150, 20));

            Add(controller.GetDocumentToolTip(Lang.GetString("Apziūra")), new Rectangle(10, 190, 340, 21));

            // Each check box is 18 wide, and its label starts at the box's right edge: 475 + 18 =
            // 493 and 582 + 18 = 600.
            Add(controller.IsValidCheckBox, new Rectangle(475, 190, 18, 21));
            Add(controller.GetDocumentToolTip(Lang.GetString("galioja")), new Rectangle(493, 190, 50, 21));

            Add(controller.NotValidCheckBox, new Rectangle(582, 190, 18, 21));
            Add(controller.GetDocumentToolTip(Lang.GetString("negalioja")), new Rectangle(600, 190, 50, 21));

            // This label is 850 by 42, wider and taller than any field row, and fills the space
            // between the inspection row at y 190 and the defects heading at y 262.
            Add(controller.GetDocumentToolTip(Lang.GetString("ZvaigzdutesReiksme")), new Rectangle(10, 212, 850, 42));

            Add(controller.GetDocumentToolTip(Lang.GetString("Trukumai")), new Rectangle(10, 262, 340, 21));

            // The defect check boxes form two columns, at x 50 and x 350, on rows 280, 302 and
            // 324. Each label starts 18 pixels to the right, at the box's edge.
            Add(controller.BrakesCheckBox, new Rectangle(50, 280, 18, 21));
            Add(controller.GetDocumentToolTip(Lang.GetString("StabdziuSistemos")), new Rectangle(68, 280, 150, 21));

            Add(controller.SteeringCheckBox, new Rectangle(50, 302, 18, 21));
            Add(controller.GetDocumentToolTip(Lang.GetString("VairoMechanizmoPakabos")), new Rectangle(68, 302, 150, 21));

            Add(controller.LightingCheckBox, new Rectangle(50, 324, 18, 21));
            Add(controller.GetDocumentToolTip(Lang.GetString("Apsvietimo")), new Rectangle(68, 324, 150, 21));

            Add(controller.SafetyCheckBox, new Rectangle(350, 280, 18, 21));
            Add(controller.GetDocumentToolTip(Lang.GetString("SaugosSistemos")), new Rectangle(368, 280, 150, 21));

            Add(controller.GasCheckBox, new Rectangle(350, 302, 18, 21));
            Add(controller.GetDocumentToolTip(Lang.GetString("DujuIsmetimas")), new Rectangle(368, 302, 150, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("InformacijaIvykiaiTrukumai")), new Rectangle(10, 350, 340, 21));
            // This box is 40 tall, from y 350 to 390.
            Add(controller.DisadvantagesTextBox, new Rectangle(230, 350, 505, 40));

            // The closing caption is placed at y 390, where the 40-tall box above it ends.
            Add(controller.GetDocumentToolTip(Lang.GetString("PrivalomiDuomenys"), 7, 0), new Rectangle(10, 390, 340, 40));
        }
    }
}
