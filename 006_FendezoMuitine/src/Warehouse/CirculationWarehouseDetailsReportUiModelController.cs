/*
 * Runs the export of a circulation report of warehouse details into a folder the user picks.
 * InitializeControls builds four lazily created controls. Each is bound to a property of the
 * ExportPMFArgs data source: the export path, the two dates and the zip flag, so whatever the user
 * enters lands on dataSource. Save checks the folder, asks before overwriting existing DBF files,
 * checks the dates, and then calls RunPMFconverter. That method passes a configured PMFconverter
 * to the data-task form and stores the outcome in IsSaveActionSuccess. ExecuteSelector,
 * GetStorageDetails and GetReleaseDetails gather confirmed storage and release details for the
 * same date interval.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Warehouse.Print;
using Fendezo.Muitine.Warehouse.Runners;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Apyvartos žurnalo sandelio detalių ataskaitos kontroliuoklis.
    /// </summary>
    public class CirculationWarehouseDetailsReportUiModelController : UiModelController<ExportPMFArgs>
    {
        #region === Fields ===
        /// <summary>
        /// Each control is wrapped in Lazy and built on first access to its property. Reading a
        /// property before InitializeControls has assigned these fields dereferences a null field.
        /// </summary>
        private Lazy<IUiBindableControl> folderOfPMFformatPicker;
        private Lazy<IUiBindableControl> reportFromDateTextBox;
        private Lazy<IUiBindableControl> reportToDateTextBox;
        private Lazy<IUiControl> zipFilesCheckBox;
        #endregion


        /// <summary>
        /// Kontruktorius.
        /// </summary>
        public CirculationWarehouseDetailsReportUiModelController() { }


        /// <summary>
        /// Kontruktorius.
        /// </summary>
        /// <param name="factory">Fabrikas.</param>
        /// <param name="dataSource">Duomenų šaltinis.</param>
        public CirculationWarehouseDetailsReportUiModelController(Factory factory, ExportPMFArgs dataSource)
            : base(factory, dataSource) { }


        /// <summary>
        /// Aplanko padavimo vardas.
        /// </summary>
        public IUiBindableControl FolderOfPMFformatPicker
        {
            get => folderOfPMFformatPicker.Value;
        }


        /// <summary>
        /// Ataskaitos laikotarpio pradžios data.
        /// </summary>
        public IUiBindableControl ReportFromDateTextBox
        {
            get => reportFromDateTextBox.Value;
        }


        /// <summary>
        /// Ataskaitos laikotarpio pabaigos data.
        /// </summary>
        public IUiBindableControl ReportToDateTextBox
        {
            get => reportToDateTextBox.Value;
        }


        /// <summary>
        /// Nustatymas sugeneruoti zip failus.
        /// </summary>
        public IUiControl ZipFilesCheckBox
        {
            get => zipFilesCheckBox.Value;
        }


        /// <summary>
        /// Sukurti kontrolinius elementus.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();

            // The picker has a fixed width of 250 and AutoSize turned off, so it does not grow
            // with long paths. Its binding to PMFexportPath supplies the folder that Save checks
            // and that the converter uses as OutputDirectory.
            this.folderOfPMFformatPicker = new Lazy<IUiBindableControl>(() =>
            {
                var result = Factory.UserInterface.FilePickers.FolderNameTextBox;
                result.Width = 250;
                result.SetBinding(dataSource, nameof(dataSource.PMFexportPath));
                result.AutoSize = false;

                return result;
            });


            // Both date boxes bind to ReportDataFrom and ReportDataTo, which Save checks for
            // emptiness and RunPMFconverter copies into DateFrom and DateTo.
            this.reportFromDateTextBox = new Lazy<IUiBindableControl>(() =>
            {
                var result = Factory.UserInterface.DateTimeBoxes.DateTextBox;
                result.Width = 100;
                result.SetBinding(dataSource, nameof(dataSource.ReportDataFrom));
                result.AutoSize = true;

                return result;
            });


            this.reportToDateTextBox = new Lazy<IUiBindableControl>(() =>
            {
                var result = Factory.UserInterface.DateTimeBoxes.DateTextBox;
                result.Width = 100;
                result.SetBinding(dataSource, nameof(dataSource.ReportDataTo));
                result.AutoSize = true;

                return result;
            });


            // ZipFiles decides two things: whether the overwrite prompt in Save can appear at all,
            // and the converter's MustZipFiles setting.
            this.zipFilesCheckBox = new Lazy<IUiControl>(() =>
            {
                var result = Factory.UserInterface.CheckBoxes.CheckBox;
                result.SetBinding(dataSource, nameof(dataSource.ZipFiles));
                result.Caption = Lang.GetString("CreateZipFile");

                return result;
            });
        }


        /// <summary>
        /// Įrašyti duomenis.
        /// </summary>
        /// <returns>Asinchronines užduotis.</returns>
        public override Task Save()
        {
            // This check runs first because Directory.Exists returns false for a null, empty or
            // missing path. Without it, Directory.GetFiles in FilesExists would throw.
            if (!Directory.Exists(dataSource.PMFexportPath))
                throw new Exception("NoSuchDirectoryExists");

            // The operators short-circuit, so the dialog is shown only when zipping is off and the
            // folder already holds a matching file. Answering No returns without running anything
            // and without setting IsSaveActionSuccess.
            if (!dataSource.ZipFiles && FilesExists() &&
                ShowOverridePMFfilesBox() == (int)UiDialogResult.No)
            {
                return Task.CompletedTask;
            }

            // If either end of the interval is empty, the export stops with a localized message
            // before any conversion starts.
            if (dataSource.ReportDataFrom.IsEmpty() || dataSource.ReportDataTo.IsEmpty())
                throw new Exception(Lang.GetString("IntervalNotFullySpecified"));

            // The work is synchronous, so the returned task is already complete. The success flag
            // comes from the converter's error state.
            IsSaveActionSuccess = RunPMFconverter();
            return Task.CompletedTask;
        }


        /// <summary>
        /// Paleidžia konversijos dalis.
        /// </summary>
        private bool RunPMFconverter()
        {
            var param = new CirculationReportProperties();

            // The dates are assigned after MakeNew, so they are the last values written to the
            // properties object.
            param.MakeNew();

            param.DateFrom = dataSource.ReportDataFrom;
            param.DateTo = dataSource.ReportDataTo;

            // The output folder and zip flag are copied from the bound data source. The log
            // settings are fixed at a width of 100 and level 1.
            var runner = new PMFconverter(param, MuitineApplication.Environment, true)
            {
                LogWidth = 100,
                LogLevel = 1,
                OutputDirectory = dataSource.PMFexportPath,
                MustZipFiles = dataSource.ZipFiles
            };

            // StartNew only builds the DataTaskEventArgs on a pool thread. Wait blocks until that
            // finishes, and then RunDataTaskForm runs the converter inside the task form.
            var report = Task.Factory.StartNew(() =>
                new DataTaskEventArgs(Lang.GetString("ReportOfWarehouseDetails"), runner, false));

            report.Wait();
            UiSystem.RunDataTaskForm(report.Result, false);

            // The result is read after the form returns, so any error the converter recorded makes
            // Save report failure.
            return !runner.IsError;
        }



        /// <summary>
        /// Paleidžia selektorių.
        /// </summary>
        private PMFitemsSelector ExecuteSelector()
        {
            // The selector is created with the same interval as the converter and runs through the
            // data-task form in the same way. Its log settings are also 100 and 1.
            var runner =
                new PMFitemsSelector(MuitineApplication.Environment, dataSource.ReportDataFrom, dataSource.ReportDataTo)
                {
                    LogWidth = 100,
                    LogLevel = 1
                };

            var report = Task.Factory.StartNew(() =>
                new DataTaskEventArgs(Lang.GetString("ReportOfWarehouseDetails"), runner, true));

            report.Wait();
            UiSystem.RunDataTaskForm(report.Result, false);

            // Ar yra duomenų?
            if (runner.InputStorageDetails.Count() == 0 && runner.InputReleaseDetails.Count() == 0)
                throw new Exception(Lang.GetString("NoDataForSpecifiedInterval"));

            return runner;
        }


        /// <summary>
        /// Įvedimo dokumentų detalės.
        /// </summary>
        protected virtual IEnumerable<MsStorageDetail> GetStorageDetails(DateTime from, DateTime to)
        {
            // The documents are filtered in two groups joined by And. The first group requires a
            // confirmed document whose StorageProcedureCode is among
            // CirculationDetailsReportProcedures, with the enum values cast to int. The second
            // requires a DeclarationDate between from and to. The matching documents are then
            // flattened into their details. A detail is kept if its header date falls inside the
            // interval (the inclusive flag is true) or if it carries a positive balance amount.
            // The (DateTime) cast requires each header to have a DeclarationDate.
            return

                // Sandėlio darbai atrinkti pagal apvartos rodiklius (sandėlio darbų procedūrų korekcijos)
                new OrmEntityRow().GetList<Storage>(MuitineApplication.Environment,
                    new Expression()
                        .Sub().Eq("IsConfirmed", true).And()
                        .In("StorageProcedureCode", WarehouseProcedureExtension.CirculationDetailsReportProcedures
                            .Select(it => (int)it).ToList()).End()

                        // Datos duomenų intervalo apribojimas
                        .And().Sub().Between("DeclarationDate", from, to).End())

                    .SelectMany(it => it.Details

                        // Detalės su diferencijuotais duomenimis
                        .Where(detail => Utilities.DateIsInInterval((DateTime)detail.Header.DeclarationDate, from, to, true) ||

                            // Detalės su pradiniais liekaniais, bet be konkrečių skaičių pokyčių
                            detail.Balance.Amount.Value > 0M));
        }


        /// <summary>
        /// Išvedimo dokumentų detalės.
        /// </summary>
        protected virtual IEnumerable<MsReleaseDetail> GetReleaseDetails(DateTime from, DateTime to)
        {
            // The filter for release documents repeats the confirmation, procedure-code and date
            // conditions without grouping. All details of every matching release are returned,
            // with no filter on individual details.
            return

                // Realizavimo dokumentai atrinkti pagal apvartos rodiklius (sndėlio darbų procedūrų korekcijos)
                new OrmEntityRow().GetList<Release>(MuitineApplication.Environment,
                    new Expression().Eq("IsConfirmed", true).And().In("StorageProcedureCode",
                        WarehouseProcedureExtension.CirculationDetailsReportProcedures.Select(it => (int)it).ToList())

                        // Datos duomenų intervalo apribojimas
                        .And()
                        .Between("DeclarationDate", from, to))

                    .SelectMany(it => it.Details);
        }


        /// <summary>
        /// Ar yra failų padavimo kataloge?
        /// </summary>
        private bool FilesExists()
        {
            // Only files whose names match sand_*.dbf, and only in the top level of the folder,
            // count. Other files never trigger the overwrite prompt.
            return Directory.GetFiles(dataSource.PMFexportPath, "sand_*.dbf").Any();
        }


        /// <summary>
        /// Ar pakeisti esamus failus?
        /// </summary>
        internal static int ShowOverridePMFfilesBox()
        {
            // The dialog result is returned as an int, and Save compares it with
            // UiDialogResult.No. Being static, the method needs no controller instance.
            return UiSystem.ShowWarning(Lang.GetString("PMFfileasalreadyexistsDoYouWantToOverride"),
                Lang.GetString("TRN_MSGBTN_YESNO"), Lang.GetString("Attention"), UiMessageBoxIcon.Question);
        }
    }
}
