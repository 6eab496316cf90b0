/*
 * Controls the guarantee usage report. Its bound inputs are an end date and a number of history
 * days. It also builds a web viewer and Generate and Print buttons. LoadDataAsync checks the
 * interval derived from DateTo and HistoryDays and runs MsGuarantiesCalculator in history-only
 * mode through the data-task form. It stores the calculator's Result on DataSource.Report and
 * renders that report into the viewer with GuaranteeReportHtmlViewRenderer. PrintReport fills an
 * Excel template from the same Report and opens the result as a temporary file, and Save simply
 * reloads the data.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Markup;
using Fendezo.Muitine.Warehouse.Print;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Garantijos naudojimo ataskaita
    /// </summary>
    public class GuaranteeReportUiModelController : MuitineUiModelController<GuaranteeReportProperties>
    {
        /// <summary>
        /// The controls are built lazily, on first access to the matching public property.
        /// </summary>
        private Lazy<IUiBindableControl> dateToTextBox;
        private Lazy<IUiBindableControl> historyDays;
        private Lazy<IUiWebBrowser> viewer;
        private Lazy<IUiButtonControl> generateButton;
        private Lazy<IUiButtonControl> printButton;
        
        
        /// <summary>
        /// Konstruktorius
        /// </summary>
        public GuaranteeReportUiModelController()
        {
        }


        /// <summary>
        /// Konstruktorius
        /// </summary>
        /// <param name="factory">fabrikas</param>
        /// <param name="dataSource">duomenų šaltinis</param>
        public GuaranteeReportUiModelController(Factory factory, GuaranteeReportProperties dataSource): base(factory, dataSource)
        {
        }
        

        // Datos galutinis lauko valdiklis
        public IUiBindableControl DateToTextBox => dateToTextBox.Value;
        
        // Pratrinkti dienas dokumentų intervalui
        public IUiBindableControl HistoryDays => historyDays.Value;
        
        // Analizatoriaus ataskaitos žiūryklė
        public IUiWebBrowser Viewer => viewer.Value;
        
        /// <summary>
        /// Parodyti garantiją 
        /// </summary>
        public IUiButtonControl GenerateButton => generateButton.Value;


        /// <summary>
        /// Spausdinti ataskaitą
        /// </summary>
        public IUiButtonControl PrintButton => printButton.Value;
        
        
        /// <summary>
        /// Kontrolinių elementų inicializacija
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();
            
            dateToTextBox = new Lazy<IUiBindableControl>(() =>
            {
                var result = Factory.UserInterface.DateTimeBoxes.SimpleDateTextBox;
                result.Width = 100;
                
                // Only DateTo is stored. DateFrom is computed as DateTo minus HistoryDays, so
                // changing either box moves the start of the interval. For example, with
                // HistoryDays set to 30, DateFrom is 30 days before DateTo.
                result.SetBinding(dataSource, nameof(dataSource.DateTo));
                
                return result;
            });

            
            historyDays = new Lazy<IUiBindableControl>(() =>
            {
                var result = Factory.UserInterface.NumberBoxes.IntegerTextBox;
                result.Width = 30;
                // HistoryDays is bound as an integer. A negative value puts DateFrom after DateTo,
                // and LoadDataAsync then rejects the interval.
                result.SetBinding(dataSource, nameof(dataSource.HistoryDays));

                return result;
            });


            // Generate reloads and re-renders the report, and Print exports the Report as it
            // currently stands. The cast yields null if GetButton returns a control that is not a
            // button control.
            generateButton = new Lazy<IUiButtonControl>(() => GetButton(Lang.GetString("Generate"), async () => await LoadDataAsync()) as IUiButtonControl);
            printButton = new Lazy<IUiButtonControl>(() => GetButton(Lang.GetString("Spausdinti"), async () => await PrintReport()) as IUiButtonControl);
            
            // Keyboard shortcuts are disabled in the viewer, and its size is set to 1000 by 600,
            // the same size as the form.
            viewer = new Lazy<IUiWebBrowser>(() =>
            {
                var result = Factory.UserInterface.WebBrowsers.WebBrowser;
                result.ShortcutsEnabled = false;
                result.Size = new Size(1000, 600);

                return result;
            });
        }
        
        
        /// <summary>
        /// Spausdinti
        /// </summary>
        private async Task PrintReport()
        {
            // The print model takes its interval and guarantee data from DataSource. Report may
            // still be null if no data has been loaded.
            var report = new WhReport
            {
                ReportFrom = DataSource.DateFrom,
                ReportTo = DataSource.DateTo,
                GuaranteeInfo = DataSource.Report
            };
            
            // Šablonas paremtas DataRootReportTemplate - projektavimas hardkodintas
            var template = new DataRootReportTemplate(report);

            // Colons and the date's slashes from the UTC timestamp become underscores because
            // they are not valid in file names.
            var fileName = $"GuaranteeTemplate {DateTime.Now.ToUniversalTime()}.xlsx".Replace(':', '_').Replace('/', '_');
            // The Excel file is generated from GuaranteeTemplate.xlsx in the system reports folder
            // into the temporary folder, under the name built above. TemporaryFilesOpener receives
            // this callback and the file name, and Run starts it.
            void FileCreateAction() => DocumentGenerator
                .Generate("excel", template,
                    Path.Combine(MuitineApplication.Environment.SystemReportsDirectory, "GuaranteeTemplate.xlsx"),
                    Path.Combine(TemporaryFilesOpener.TmpFilesPath, fileName));
            var opener = new TemporaryFilesOpener(MuitineApplication.Environment, fileName, FileCreateAction);
            opener.Run();
            
            // The method contains no real asynchronous work. Awaiting a completed task only
            // satisfies the async signature the button lambda awaits.
            await Task.CompletedTask;
        }
        
        
        /// <summary>
        /// Atnaujina rodymo ataskaitos kontrolę
        /// </summary>
        private async Task UpdateViewControl()
        {
            // Reading Viewer creates the browser if it does not exist yet, so this returns early
            // only if the factory produced null.
            if (Viewer == null)
                return;

            try
            {
                // The renderer reads the interval, warehouse and Report from DataSource. After
                // RunAsync, its Result holds the text assigned to the browser.
                MuitineFormMarkdownRenderer renderer = new GuaranteeReportHtmlViewRenderer(DataSource);
                await renderer.RunAsync();

                Viewer.DocumentText = renderer.Result;
            }
            catch (ObjectDisposedException)
            {
                // Jei sesijos metu iškviečius lentelės užpildymo vieną anksčiau br. atvaizdavimo
                // langas buvo uždarytas - ignoruojame
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
                // Jei #755 klaida - ignoruojame; kažkoks uždelsimas kol išsivalo atmintis ir naikinamas kontrolė po jo uždarymo
            }
        }


        /// <summary>
        /// Įrašyti (viewmodelio -> modelis)
        /// </summary>
        public override async Task Save()
        {
            // Validation exceptions from LoadDataAsync propagate, leaving IsSaveActionSuccess
            // unchanged.
            await LoadDataAsync();
            IsSaveActionSuccess = true;
        }


        /// <summary>
        /// Užkrauna duomenis
        /// </summary>
        internal async Task LoadDataAsync()
        {
            if (dataSource.DateFrom.IsEmpty() || dataSource.DateTo.IsEmpty())
                throw new Exception(Lang.GetString("IntervalNotFullySpecified"));

            // The start must not be later than the end. For example, HistoryDays set to -5 makes
            // DateFrom five days after DateTo and fails here.
            if (dataSource.DateFrom > dataSource.DateTo)
                throw new Exception(Lang.GetString("IntervalFromDateBigger"));
            
            // The calculator is given the report's warehouse. Date is set to the end of the
            // interval and HistoryFromDate to its start.
            var calculator = new MsGuarantiesCalculator(MuitineApplication.Environment)
            {
                Warehouse = dataSource.Warehouse,
                Mode = MsGuarantiesCalculatorMode.HistoryOnly,
                Date = DataSource.DateTo,
                HistoryFromDate = dataSource.DateFrom
            };
            
            var eventArgs = new DataTaskEventArgs(DataSource.Title, calculator, true);
            // The task form runs the calculator with the report title as caption. The next line
            // reads calculator.Result as soon as the form returns.
            UiSystem.RunDataTaskForm(eventArgs, true);

            DataSource.Report = calculator.Result;
            // The viewer is refreshed only after Report has been replaced, so it always shows the
            // newly calculated data.
            await UpdateViewControl();
        }
    }
}
