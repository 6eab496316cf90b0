/*
 * Builds, stores and reopens warehouse circulation reports, and RunAction picks the work by
 * Action. For a new report, Collect counts stock from the confirmed storage and release
 * consignments. Write then fills an Excel template and packs the workbook into one zip together
 * with an XML copy of the data. Read turns that XML back into a report, so saved archives can be
 * joined or filtered into a leftover list without querying the database again. ExtractExcel and
 * Open copy the workbook out to the temporary folder and open it. Write sets ResultFile, which the
 * full report action then reads back.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Reports;
using Fendezo.Framework.Core.Reports.Office;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Ionic.Zip;
using MiniExcelLibs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Fendezo.Muitine.Warehouse.Print.Circulation
{
    /// <summary>
    /// Makes, joins or opens the warehouse circulation reports, as Action says. A report is an
    /// archive (zip) in the export folder holding its Excel file and its data as XML.
    /// </summary>
    public class CirculationReportManager : SimpleDataTaskRunner
    {
        public CirculationReportManager(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        public CirculationReportManagerAction Action { get; set; }

        /// <summary>
        /// The archived reports (zip files) the action works on.
        /// </summary>
        public List<string> PathToZipFiles { get; set; } = new List<string>();

        /// <summary>
        /// The new report's warehouse, interval, template and files; asked in the report dialog
        /// when not given.
        /// </summary>
        public CirculationReportProperties Properties { get; set; }

        /// <summary>
        /// The file the action wrote (archive or Excel file).
        /// </summary>
        public string ResultFile { get; private set; }

        protected override void RunAction()
        {
            switch (Action)
            {
                case CirculationReportManagerAction.GenrateFullReport:
                    // The asked properties are kept in Properties because Write reads the
                    // warehouse's storage procedure from it to pick the template. A cancelled
                    // dialog ends the run with no file.
                    if ((Properties = Properties ?? AskProperties()) == null)
                        return;
                    var report = Collect(Properties);
                    Write(report, Properties.CirculationReportName, Properties.ZipOutputFileName);
                    if (Properties.OpenCreatedFile)
                        Open(ExtractExcel(ResultFile));
                    break;
                case CirculationReportManagerAction.OpenExcelFromReportArchive:
                    // Single throws unless exactly one archive path was given.
                    Open(ExtractExcel(PathToZipFiles.Single()));
                    break;
                case CirculationReportManagerAction.GenerateLeftoverExcelReport:
                    var leftovers = Read(PathToZipFiles.Single());
                    ResultFile = Path.Combine(TemporaryFilesOpener.TmpFilesPath,
                        $"{Lang.GetString("Leftovers")} {leftovers.WarehouseCode} {leftovers.ReportTo:yyyyMMdd}.xlsx");
                    // The cast to decimal holds because Read restores each value's saved type.
                    // Lines with a balance of zero or below are left out of the sheet.
                    MiniExcel.SaveAs(ResultFile, leftovers.Lines.Where(line => (decimal)line["Likutis"] > 0), overwriteFile: true);
                    Open(ResultFile);
                    break;
                case CirculationReportManagerAction.JoinMultipleTemplates:
                    // Reports are sorted by start date, so the joined report starts at the
                    // earliest start, takes its department and warehouse code from that first
                    // report, and runs to the latest end. Lines are concatenated in that order, so
                    // a line present in two archives appears twice.
                    var reports = PathToZipFiles.Select(Read).OrderBy(item => item.ReportFrom).ToList();
                    var joined = new WhReport
                    {
                        ReportFrom = reports.First().ReportFrom,
                        ReportTo = reports.Max(item => item.ReportTo),
                        Department = reports.First().Department,
                        WarehouseCode = reports.First().WarehouseCode,
                        Lines = reports.SelectMany(item => item.Lines).ToList()
                    };
                    // The archive name carries the warehouse code, the joined interval and the
                    // number of reports joined; two archives, for example, give a name ending in
                    // _2.zip.
                    Write(joined, "WarehouseCirculation.xlsx", Path.Combine(WhReportExchangeData.Folder,
                        $"{joined.WarehouseCode}_{joined.ReportFrom:yyyyMMdd}_{joined.ReportTo:yyyyMMdd}_{reports.Count}.zip"));
                    break;
                default:
                    // An Action value with no branch here stops the run with NotSupportedException
                    // naming it.
                    throw new NotSupportedException($"{nameof(CirculationReportManager)}.{Action}");
            }
        }

        /// <summary>
        /// Shows the report dialog on the user interface thread; null when it is cancelled.
        /// </summary>
        private static CirculationReportProperties AskProperties()
        {
            var properties = new CirculationReportProperties();
            properties.MakeNew();
            // The delegate passed through UiSystem.Context sets result, which is read after Send
            // returns. Anything but OK yields null.
            var result = UiDialogResult.Cancel;
            UiSystem.Context.Send(state => result = UiSystem.ShowDialog(() =>
            {
                var form = new CirculationPdfReportUiModelForm();
                form.Initialize(UiSystem.Instance.Factory, properties);
                return form.GetControl();
            }), null);
            return result == UiDialogResult.OK ? properties : null;
        }

        /// <summary>
        /// The goods lines of the warehouse's confirmed storage consignments with what they held
        /// at the interval's start, what entered and left in it and what is left at its end, by
        /// the consignments' declaration dates.
        /// </summary>
        private WhReport Collect(CirculationReportProperties properties)
        {
            // Both lists use the same filter: only confirmed consignments of the chosen warehouse,
            // with id 0 when no warehouse is set. Releases are not limited by date here; that
            // happens per line below.
            var filter = new Expression().Eq(nameof(MsHead.IsConfirmed), true).And().Eq(nameof(MsHead.WarehouseId), properties.Warehouse?.Id ?? 0);
            var releases = new OrmEntityRow().GetList<Release>(Environment, filter)
                .SelectMany(head => head.Details.Select(detail => (detail.StorageId, Date: head.DeclarationDate.Value, detail.Amount))).ToList();
            var report = new WhReport
            {
                ReportFrom = properties.DateFrom,
                ReportTo = properties.DateTo,
                Department = MuitineApplication.Environment.WarehouseModule.DepartmentName.Value,
                WarehouseCode = properties.Warehouse?.WarehouseCode.Value
            };
            // Consignments declared after the interval's end are skipped. Earlier ones stay
            // because they can still hold goods at the interval's start.
            foreach (var head in new OrmEntityRow().GetList<Storage>(Environment, filter).Where(head => head.DeclarationDate.Value <= properties.DateTo.Date))
                foreach (var detail in head.Details)
                {
                    // Releases dated after the interval's end do not count at all.
                    var released = releases.Where(item => item.StorageId == detail.Id && item.Date <= properties.DateTo.Date).ToList();
                    // The opening amount is the stored amount if the consignment was declared
                    // before DateFrom, less what was released before DateFrom. Example: 100 stored
                    // before the interval, with 20 released before it, 30 within it and 10 after
                    // it, gives 80 at the start, 0 entered, 30 left and a balance of 50.
                    var before = (head.DeclarationDate.Value < properties.DateFrom.Date ? detail.Amount : 0)
                                 - released.Where(item => item.Date < properties.DateFrom.Date).Sum(item => item.Amount);
                    // A consignment declared within the interval counts its whole amount as
                    // entered instead.
                    var entered = head.DeclarationDate.Value < properties.DateFrom.Date ? 0 : detail.Amount;
                    var left = released.Where(item => item.Date >= properties.DateFrom.Date).Sum(item => item.Amount);
                    // Lines with nothing at the start and no movement in the interval are not
                    // reported.
                    if (before == 0 && entered == 0 && left == 0)
                        continue;
                    // Text values fall back to empty strings because Write stores every value with
                    // its runtime type name, which a null has not.
                    report.Lines.Add(new Dictionary<string, object>
                    {
                        ["Dokumentas"] = head.Reference.Value ?? "", ["Data"] = head.DeclarationDate.Value,
                        ["Eil"] = detail.SequenceNumber.Value, ["Kodas"] = detail.CommodityCode.Value ?? "",
                        ["Aprasymas"] = detail.Description.Value ?? "", ["Matas"] = detail.Unit ?? "",
                        ["Pradzioje"] = before, ["Ivezta"] = entered, ["Isvezta"] = left, ["Likutis"] = before + entered - left
                    });
                }
            LogMessage($"{report.WarehouseCode}: {report.Lines.Count}");
            return report;
        }

        /// <summary>
        /// Fills the template (the user's, else the system's of the warehouse's procedure, else
        /// the standard one) and keeps the Excel file and the report's data in the archive.
        /// </summary>
        private void Write(WhReport report, string templateName, string zipFile)
        {
            // The relative template path is WarehouseCirculation, then the storage procedure, then
            // the template name. The procedure is All when Properties or its warehouse is missing.
            // Example: procedure P with template A.xlsx gives WarehouseCirculation\P\A.xlsx. This
            // is tried in the user reports directory, then the system one, and otherwise the
            // standard WarehouseCirculation.xlsx is used.
            var procedure = Path.Combine("WarehouseCirculation", (Properties?.Warehouse?.StorageProcedure ?? WarehouseProcedure.All).ToString(), templateName ?? "");
            var template = new[] { MuitineApplication.Environment.UserReportsDirectory, MuitineApplication.Environment.SystemReportsDirectory }
                .Select(directory => Path.Combine(directory, procedure)).FirstOrDefault(File.Exists)
                ?? Path.Combine(MuitineApplication.Environment.SystemReportsDirectory, "WarehouseCirculation", "WarehouseCirculation.xlsx");
            var name = Path.GetFileNameWithoutExtension(zipFile);
            // The workbook and the XML entry share the archive's base name.
            var excelFile = Path.Combine(TemporaryFilesOpener.TmpFilesPath, name + ".xlsx");
            DocumentGenerator.Generate("excel", new DataRootReportTemplate(report), template, excelFile);
            var xml = new XElement("WarehouseReport",
                new XElement("ReportFrom", report.ReportFrom), new XElement("ReportTo", report.ReportTo),
                new XElement("Department", report.Department ?? ""), new XElement("WarehouseCode", report.WarehouseCode ?? ""),
                new XElement("Lines", report.Lines.Select(line => new XElement("Line",
                    line.Select(pair => new XElement(pair.Key, new XAttribute("type", pair.Value.GetType().FullName), pair.Value))))));
            using (var zip = new ZipFile(Encoding.UTF8))
            {
                // An empty directory path puts the workbook at the archive's root.
                zip.AddFile(excelFile, "");
                zip.AddEntry(name + ".xml", xml.ToString(), Encoding.UTF8);
                zip.Save(zipFile);
            }
            // The temporary workbook is removed once it is in the archive; ExtractExcel writes it
            // out again when needed.
            File.Delete(excelFile);
            ResultFile = zipFile;
            LogMessage(zipFile);
        }

        private static WhReport Read(string zipFile)
        {
            using (var zip = ZipFile.Read(zipFile))
            using (var stream = zip.Entries.First(entry => entry.FileName.EndsWith(".xml")).OpenReader())
            {
                var xml = XElement.Load(stream);
                return new WhReport
                {
                    ReportFrom = (DateTime)xml.Element("ReportFrom"),
                    ReportTo = (DateTime)xml.Element("ReportTo"),
                    Department = (string)xml.Element("Department"),
                    WarehouseCode = (string)xml.Element("WarehouseCode"),
                    Lines = xml.Element("Lines").Elements().Select(line => line.Elements().ToDictionary(value => value.Name.LocalName,
                        value => Convert.ChangeType(value.Value, Type.GetType((string)value.Attribute("type")), CultureInfo.InvariantCulture))).ToList()
                };
            }
        }

        private static string ExtractExcel(string zipFile)
        {
            using (var zip = ZipFile.Read(zipFile))
            {
                // The first entry ending in .xlsx, in any letter case, is extracted into the
                // temporary folder over any earlier copy, and its path there is returned.
                var entry = zip.Entries.First(item => item.FileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase));
                entry.Extract(TemporaryFilesOpener.TmpFilesPath, ExtractExistingFileAction.OverwriteSilently);
                return Path.Combine(TemporaryFilesOpener.TmpFilesPath, entry.FileName);
            }
        }

        private void Open(string file)
        {
            LogMessage(file);
            UiSystem.OpenAddress(file);
        }
    }
}
