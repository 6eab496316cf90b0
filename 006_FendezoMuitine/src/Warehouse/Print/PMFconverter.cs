using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Customs.Bd;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Globalization;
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
            AttachProgressEvents(selector);
            selector.Run();
            bool IsOfWarehouse(MsDetail detail) => Properties.Warehouse == null || detail.HeadDocument?.WarehouseId == Properties.Warehouse.Id;

            var directory = MustZipFiles ? TemporaryFilesOpener.TmpFilesPath : OutputDirectory;
            var fields = new List<OldMuitineDbfField>
            {
                new OldMuitineDbfField("NR", 'C', 0, 20, 0), new OldMuitineDbfField("DATA", 'D', 0, 8, 0),
                new OldMuitineDbfField("MRN", 'C', 0, 20, 0), new OldMuitineDbfField("EIL", 'N', 0, 5, 0),
                new OldMuitineDbfField("KODAS", 'C', 0, 10, 0), new OldMuitineDbfField("APRASYMAS", 'C', 0, 100, 0),
                new OldMuitineDbfField("KIEKIS", 'N', 0, 15, 3), new OldMuitineDbfField("MATAS", 'C', 0, 3, 0),
                new OldMuitineDbfField("BRUTO", 'N', 0, 15, 3), new OldMuitineDbfField("NETO", 'N', 0, 15, 3),
                new OldMuitineDbfField("VERTE", 'N', 0, 15, 2), new OldMuitineDbfField("VALIUTA", 'C', 0, 3, 0),
                new OldMuitineDbfField("LIKUTIS", 'N', 0, 15, 3)
            };
            object[] Values(MsDetail detail, decimal balance) => new object[]
            {
                detail.HeadDocument?.Reference.Value, detail.HeadDocument?.DeclarationDate.Value, detail.HeadDocument?.DeclarationMrn.Value,
                detail.SequenceNumber.Value, detail.CommodityCode.Value, detail.Description.Value, detail.Amount, detail.Unit,
                detail.Brutto, detail.Netto, detail.Value, detail.Currency, balance
            };
            var files = new List<string> { Path.Combine(directory, "sand_ivez.dbf"), Path.Combine(directory, "sand_isvez.dbf") };
            WriteDbf(files[0], fields, selector.InputStorageDetails.Where(IsOfWarehouse).Select(detail => Values(detail, detail.Balance.Amount.Value)));
            WriteDbf(files[1], fields.Concat(new[] { new OldMuitineDbfField("SAND_NR", 'C', 0, 20, 0) }).ToList(),
                selector.InputReleaseDetails.Where(IsOfWarehouse).Select(detail => Values(detail, detail.BalanceAfter).Concat(new object[] { detail.ConsignmentNumber }).ToArray()));

            if (MustZipFiles)
            {
                using (var zip = new ZipFile())
                {
                    zip.AddFiles(files, "");
                    zip.Save(Path.Combine(OutputDirectory, $"sand_{Properties.DateFrom:yyyyMMdd}_{Properties.DateTo:yyyyMMdd}.zip"));
                }
                files.ForEach(File.Delete);
            }
            LogMessage(OutputDirectory);
        }

        private static void WriteDbf(string fileName, IList<OldMuitineDbfField> fields, IEnumerable<object[]> records)
        {
            var rows = records.ToList();
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                writer.Write(new byte[] { 3, (byte)(DateTime.Today.Year - 1900), (byte)DateTime.Today.Month, (byte)DateTime.Today.Day });
                writer.Write(rows.Count);
                writer.Write((short)(33 + 32 * fields.Count));
                writer.Write((short)(1 + fields.Sum(field => field.Length)));
                // The language driver (byte 29 of the header) names code page 1257.
                writer.Write(new byte[17]);
                writer.Write(new byte[] { 0xCC, 0, 0 });
                foreach (var field in fields)
                {
                    var descriptor = new byte[32];
                    Encoding.ASCII.GetBytes(field.Name, 0, field.Name.Length, descriptor, 0);
                    descriptor[11] = (byte)field.Type;
                    descriptor[16] = (byte)field.Length;
                    descriptor[17] = (byte)field.Decimals;
                    writer.Write(descriptor);
                }
                writer.Write((byte)0x0D);
                var encoding = Encoding.GetEncoding(1257);
                foreach (var row in rows)
                {
                    writer.Write((byte)' ');
                    for (int i = 0; i < fields.Count; i++)
                    {
                        var field = fields[i];
                        var text = field.Type == 'D' ? (row[i] is DateTime date && date != default ? date.ToString("yyyyMMdd") : "")
                            : field.Type == 'N' ? Convert.ToDecimal(row[i] ?? 0m).ToString("F" + field.Decimals, CultureInfo.InvariantCulture).PadLeft(field.Length)
                            : Convert.ToString(row[i]) ?? "";
                        writer.Write(encoding.GetBytes((text.Length > field.Length ? text.Substring(0, field.Length) : text).PadRight(field.Length)));
                    }
                }
                writer.Write((byte)0x1A);
            }
        }
    }
}
