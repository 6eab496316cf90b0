/*
 * Lays out the tax editor for a temporary list item by placing each control that the controller
 * exposes at a fixed rectangle. InitializeComponents reads controller members throughout, so those
 * controls must already exist on the controller when layout runs. Captions are built on the spot
 * through GetLabelControl from translated text.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
    /// <summary>
    /// Positions follow a right-hand column at X 374–429 for labels and pickers, and a left-hand
    /// area for the code boxes, titles and payments.
    /// </summary>
    public class TemporaryItemTaxesUiModelDescriptor : MuitineDocumentUiModelDescriptor<TemporaryItemTaxesUiModelController>
    {
        public TemporaryItemTaxesUiModelDescriptor(TemporaryItemTaxesUiModelController controller)
            : base(controller)
        {           
        }

        public TemporaryItemTaxesUiModelDescriptor()
        {
        }

        protected override void InitializeComponents()
        {
            // The base layout is added before any of this view's controls.
            base.InitializeComponents();

            this.Add(controller.DescriptionLabel, new System.Drawing.Rectangle(5, 0, 215, 10));

            // X of -10 puts this label left of the layout origin, as with the earlier-document
            // label further down.
            Add(controller.GetLabelControl(Lang.GetString("Nr"), 0f, null, false), new Rectangle(-10, 27, 25, 15));
            this.Add(controller.SerialIntegerBox, new System.Drawing.Rectangle(30, 35, 36, 22));
            // Each code box is followed by an 8-wide link starting one unit past its right edge:
            // 125 + 97 = 222, so the link sits at 223; likewise 273 and 322 for the two boxes
            // after it.
            this.Add(controller.D33, new System.Drawing.Rectangle(125, 35, 97, 22));
            this.Add(controller.D33Link, new System.Drawing.Rectangle(223, 38, 8, 13));
            Add(controller.D34sCaption, new System.Drawing.Rectangle(60, 27, 59, 15));
            this.Add(controller.D333, new System.Drawing.Rectangle(233, 35, 39, 22));
            this.Add(controller.D333Link, new System.Drawing.Rectangle(273, 38, 8, 13));
            this.Add(controller.D334, new System.Drawing.Rectangle(282, 35, 39, 22));
            this.Add(controller.D334Link, new System.Drawing.Rectangle(322, 38, 8, 13));
            this.Add(controller.LitarLink, new System.Drawing.Rectangle(224, 14, 31, 16));
            this.Add(controller.TaricLink, new System.Drawing.Rectangle(265, 14, 32, 16));

            this.Add(controller.Title1TextBox, new System.Drawing.Rectangle(6, 61, 375, 21));
            this.Add(controller.Title2TextBox, new System.Drawing.Rectangle(6, 84, 375, 21));

            Add(controller.GetLabelControl(Lang.GetString("Pref"), 0f, null, false), new Rectangle(374, 25, 25, 17));
            this.Add(controller.PreferPicker, new System.Drawing.Rectangle(429, 32, 42, 22));
            Add(controller.GetLabelControl(Lang.GetString("KSalisTrumpinys"), 0f, null, false), new Rectangle(374, 50, 25, 17));
            this.Add(controller.KSalisPicker, new System.Drawing.Rectangle(429, 57, 42, 22));
            Add(controller.GetLabelControl(Lang.GetString("Worth") + ":", 0f, null, false), new Rectangle(374, 75, 40, 17));
            this.Add(controller.WorthNumberBox, new System.Drawing.Rectangle(429, 84, 108, 22));

            Add(controller.GetLabelControl(Lang.GetString("kiekis") + ":", 0f, null, false), new Rectangle(374, 100, 40, 17));
            this.Add(controller.QuantityNumberBox, new System.Drawing.Rectangle(429, 108, 108, 22));
            // The units picker starts at 537, the right edge of the quantity box (429 + 108).
            this.Add(controller.UnitsPicker, new Rectangle(537, 108, 49, 22));
            this.Add(controller.QuantityListUserControl, new Rectangle(592, 108, 49, 19));

            Add(controller.GetLabelControl(Lang.GetString("EarlierDocument") + ":", 0f, null, false), new Rectangle(-10, 103, 143, 17));
            Add(controller.MarksTextBox, new System.Drawing.Rectangle(130, 110, 152, 22));
            this.Add(controller.MdataTextBox, new System.Drawing.Rectangle(286, 110, 95, 22));

            // The container spans Y 142 to 314, so the calculate button at Y 285 lies inside its
            // lower part.
            this.Add(controller.PaymentsContainer, new System.Drawing.Rectangle(5, 142, 377, 172));

            // Unlike the other captions, this one passes true as its last argument.
            Add(controller.GetLabelControl(Lang.GetString("SummaryTotal"), 0f, null, true), new Rectangle(374, 129, 143, 17));
            // The totals area covers X 374 to 641 and Y 165 to 337, beside the payments container.
            this.Add(controller.TotalStrings, new Rectangle(374, 165, 267, 172));

            this.Add(controller.CalculateTaxesButton, new Rectangle(140, 285, 150, 18));         
        }
    }
}
