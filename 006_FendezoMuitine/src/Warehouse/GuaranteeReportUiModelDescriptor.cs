/*
 * Lays out the guarantee report's input panel. It starts with a separator titled with the report
 * interval, followed by labelled boxes for the end date and the history days, and then the
 * Generate and Print buttons. Each control comes from the controller's lazy properties, so adding
 * it here builds it.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Garantijos naudojimo ataskaitos aprašas
    /// </summary>
    public class GuaranteeReportUiModelDescriptor : UiModelDescriptor<GuaranteeReportUiModelController>
    {
        /// <summary>
        /// Konstruktorius
        /// </summary>
        /// <param name="controller">Kontrolerio modelis</param>
        public GuaranteeReportUiModelDescriptor(GuaranteeReportUiModelController controller) : base(controller)
        {

        }


        /// <summary>
        /// Inicializuoja duomenų dalies projektavimą
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            
            Add(new UiModelGradientGroupSeparator(Lang.GetString("ReportInterval")));
            // A missing translation falls back to an empty label rather than null.
            Add(Lang.GetString("DDS_LBL_DATA") ?? "", 1).Add(controller.DateToTextBox);
            Add(Lang.GetString("HistoryDataDays") ?? "", 1).Add(controller.HistoryDays);
            Add(controller.GenerateButton);
            Add(controller.PrintButton);
        }
    }
}
