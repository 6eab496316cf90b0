/*
 * Lays out a DTAR goods line's edit fields through the controller's text box getters. Controls are
 * placed left to right, and each UiModelNextLine starts a new line.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// Edit layout of a DTAR goods line: the columns its lists show.
    /// </summary>
    public class DtarDetailUiModelDescriptor : UiModelDescriptor<DtarDetailUiModelController>
    {
        public DtarDetailUiModelDescriptor(DtarDetailUiModelController controller)
            : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Four lines: commodity code; description; invoice value with currency in upper case;
            // additional amount with its unit. The last line ends without a UiModelNextLine.
            Add(controller.GetTextBox(nameof(DtarDetail.CommodityCode), 120), false)
                .Add(new UiModelNextLine(), false);
            Add(controller.GetTextBox(nameof(DtarDetail.Description), 450), false)
                .Add(new UiModelNextLine(), false);
            Add(controller.GetNumberTextBox(nameof(DtarDetail.InvoiceValue), 0, 120), false)
                .Add(controller.GetUpperCaseTextBox(nameof(DtarDetail.Currency), 50), false)
                .Add(new UiModelNextLine(), false);
            Add(controller.GetNumberTextBox(nameof(DtarDetail.AdditionalAmount), 0, 120), false)
                .Add(controller.GetTextBox(nameof(DtarDetail.AdditionalUnit), 50), false);
        }
    }
}
