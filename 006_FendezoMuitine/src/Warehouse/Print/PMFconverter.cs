/*
 * Exports the warehouse goods lines declared within a report interval to two dBASE files.
 * RunAction runs PMFitemsSelector first and keeps the lines of the chosen warehouse. It maps each
 * line to a row through one shared field list. Storage lines go to one file; release lines go to
 * the other with an extra consignment number column. When MustZipFiles is set, the files are
 * written to the temporary folder, zipped into OutputDirectory under a name carrying the interval,
 * and then deleted.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Customs.Bd;
using Ionic.Zip;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Warehouse.Print
{
    /// <summary>
    /// Writes the warehouse details of a report interval into the customs' PMF files (sand_*.dbf)
    /// in OutputDirectory, zipped when MustZipFiles.
    /// </summary>
    public class PMFconverter : SimpleDataTaskRunner
    {
        public PMFconverter(CirculationReportProperties properties, ApplicationEnvironmentCore environment, bool throwsException)
            : base(environment, throwsException)
        {
            Properties = properties;
        }

        public CirculationReportProperties Properties { get; }

        public int LogWidth { get; set; }

        public int LogLevel { get; set; }

        public string OutputDirectory { get; set; }

        public bool MustZipFiles { get; set; }

        /// <summary>
        /// The goods lines of the current warehouse's confirmed consignments declared in the
        /// interval: stored ones into sand_ivez.dbf, released ones into sand_isvez.dbf (dBASE III,
        /// code page 1257).
        /// </summary>
        protected override void RunAction()
        {
            var selector = new PMFitemsSelector(Environment, Properties.DateFrom, Properties.DateTo);
            // The selector's progress is reported through this runner while it loads.
            AttachProgressEvents(selector);
            selector.Run();
            // Without a chosen warehouse every line passes; otherwise only lines whose head
            // document belongs to it.
            bool IsOfWarehouse(MsDetail detail) => Properties.Warehouse == null || detail.HeadDocument?.WarehouseId == Properties.Warehouse.Id;

            var directory = MustZipFiles ? TemporaryFilesOpener.TmpFilesPath : OutputDirectory;
            // Field order matters: Values returns values in this same order and WriteDbf pairs
            // them by position.
            var fields = new List<DbfField>
            {
                new DbfCharacterField("NR", 20), new DbfDateField("DATA", 8), new DbfCharacterField("MRN", 20), new DbfNumericInt32Field("EIL", 5),
                new DbfCharacterField("KODAS", 10), new DbfCharacterField("APRASYMAS", 100), new DbfNumericDecimalField("KIEKIS", 15, 3),
                new DbfCharacterField("MATAS", 3), new DbfNumericDecimalField("BRUTO", 15, 3), new DbfNumericDecimalField("NETO", 15, 3),
                new DbfNumericDecimalField("VERTE", 15, 2), new DbfCharacterField("VALIUTA", 3), new DbfNumericDecimalField("LIKUTIS", 15, 3)
            };
            object[] Values(MsDetail detail, decimal balance) => new object[]
            {
                detail.HeadDocument?.Reference.Value, detail.HeadDocument?.DeclarationDate.Value is DateTime date && date != default ? date : (DateTime?)null, detail.HeadDocument?.DeclarationMrn.Value,
                detail.SequenceNumber.Value, detail.CommodityCode.Value, detail.Description.Value, detail.Amount, detail.Unit,
                detail.Brutto, detail.Netto, detail.Value, detail.Currency, balance
            };
            var files = new List<string> { Path.Combine(directory, "sand_ivez.dbf"), Path.Combine(directory, "sand_isvez.dbf") };
            WriteDbf(files[0], fields, selector.InputStorageDetails.Where(IsOfWarehouse).Select(detail => Values(detail, detail.Balance.Amount.Value)));
            // The release file takes the same 13 columns plus SAND_NR, so each release record is
            // the 13 values with the consignment number appended. Its balance column holds
            // BalanceAfter instead of the line's own balance.
            WriteDbf(files[1], fields.Concat(new[] { new DbfCharacterField("SAND_NR", 20) }).ToList(),
                selector.InputReleaseDetails.Where(IsOfWarehouse).Select(detail => Values(detail, detail.BalanceAfter).Concat(new object[] { detail.ConsignmentNumber }).ToArray()));

            if (MustZipFiles)
            {
                using (var zip = new ZipFile())
                {
                    zip.AddFiles(files, "");
                    // The archive is named sand_ followed by both interval dates as yyyyMMdd,
                    // joined by an underscore.
                    zip.Save(Path.Combine(OutputDirectory, $"sand_{Properties.DateFrom:yyyyMMdd}_{Properties.DateTo:yyyyMMdd}.zip"));
                }
                files.ForEach(File.Delete);
            }
            LogMessage(OutputDirectory);
        }

        /// <summary>
        /// Writes the records; a text left empty is written blank (the writer fills a null with
        /// NUL bytes).
        /// </summary>
        private static void WriteDbf(string fileName, IReadOnlyList<DbfField> fields, IEnumerable<object[]> records)
        {
            using (var writer = new DbfWriter(fileName, fields, Encoding.GetEncoding(1257)))
                foreach (var record in records)
                    writer.Write(fields.Select((field, i) => new { field.Name, Value = record[i] ?? (field is DbfCharacterField ? "" : null) }).ToDictionary(item => item.Name, item => item.Value));
        }
    }
}
