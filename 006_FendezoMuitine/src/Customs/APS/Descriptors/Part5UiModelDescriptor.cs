/*
 * Lays out the price and payment section of the APS form. It places a price box with its EUR
 * label, a box for the price in words with a hint under it, two payment-method check boxes and a
 * box for further payment details. Each control comes from the controller and is placed at a fixed
 * rectangle after the base setup runs.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using System.Drawing;

namespace Fendezo.Muitine.Customs.APS.Descriptors
{
    /// <summary>
    /// Eiga 5-4-1
    /// </summary>
    public class Part5UiModelDescriptor : BorderUiModelDescriptor
    {
        public Part5UiModelDescriptor(ApsDocumentUiModelController controller) : base(controller) {
        }

        public Part5UiModelDescriptor() : base() { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.GetDocumentToolTip(Lang.GetString("TrPriemKaina")), new Rectangle(10, 10, 250, 21));
            Add(controller.ValueTextBox, new Rectangle(230, 10, 100, 20));
            Add(controller.GetDocumentToolTip(Lang.GetString("EUR")), new Rectangle(365, 12, 100, 21));
            Add(controller.PriceWordsTextBox, new Rectangle(230, 33, 500, 20));
            Add(controller.GetDocumentToolTip(Lang.GetString("NurodomaKainaZodziais"), 7, 0), new Rectangle(285, 51, 700, 20));

            Add(controller.GetDocumentToolTip(Lang.GetString("AtsiskaitymoBudas")), new Rectangle(10, 70, 100, 20));
            // The check boxes sit at y 90 and their labels at y 92, two pixels lower. The first
            // label starts at the box's edge (50 + 18 = 68); the second starts at x 270.
            Add(controller.InCashCheckBox, new Rectangle(50, 90, 18, 20));
            Add(controller.GetDocumentToolTip(Lang.GetString("GrynaisiaisPinigais")), new Rectangle(68, 92, 100, 21));
            Add(controller.BankCheckbox, new Rectangle(250, 90, 18, 20));
            Add(controller.GetDocumentToolTip(Lang.GetString("bankiniuPavedimu")), new Rectangle(270, 92, 100, 21));

            Add(controller.GetDocumentToolTip(Lang.GetString("PapildomaApieAtsiskaityma")), new Rectangle(10, 120, 250, 20));
            // This 40-tall box starts at y 140, below its label at y 120.
            Add(controller.AdditionalInformationTextBox, new Rectangle(230, 140, 505, 40));
        }
    }
}
