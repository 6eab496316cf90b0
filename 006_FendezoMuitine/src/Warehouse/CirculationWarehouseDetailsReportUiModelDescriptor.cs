using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Apyvartos žurnalo sandelio detalių ataskaitos apibrėžtis.
    /// </summary>
    public class CirculationWarehouseDetailsReportUiModelDescriptor : UiModelDescriptor<CirculationWarehouseDetailsReportUiModelController>
    {
        /// <summary>
        /// Kontruktorius.
        /// </summary>
        /// <param name="controller">Kontruktoriaus kontroliuoklis.</param>
        public CirculationWarehouseDetailsReportUiModelDescriptor(CirculationWarehouseDetailsReportUiModelController controller) : base(controller)
        {

        }


        /// <summary>
        /// Inicializuojamos duomenų komponentės.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Rows are added in display order: interval, a group break, then the target folder
            // with a line break, then the zip option.
            base.InitializeComponents();

            // Ataskaitos laikotarpis
            Add(Lang.GetString("ReportIntervalFrom"), 1, false)
                .Add(controller.ReportFromDateTextBox, false)
                .Add(Lang.GetString("Until"), 1, false)
                .Add(controller.ReportToDateTextBox, false);

            // An empty group separates the date interval from the output settings.
            Add(new UiModelGroupSimple(), false);
            
            // Įrašyti į katalogą
            Add(Lang.GetString("WriteFilesToFolder"), 1, false).Add(controller.FolderOfPMFformatPicker, false)
                .Add(new UiModelNextLine(), false);

            // Ar sugeneruoti zip failus
            Add(controller.ZipFilesCheckBox, false);
        }
    }
}
