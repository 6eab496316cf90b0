using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Ionic.Zip;
using MiniExcelLibs;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Core.Runners
{
    /// <summary>
    /// Joins two warehouse report files into one in SaveOutputTo.
    /// </summary>
    public class ReportFilesJoinRunner : SimpleDataTaskRunner
    {
        public ReportFilesJoinRunner(ApplicationEnvironmentCore environment, string firstReportPath, string secondReportPath)
            : base(environment)
        {
            FirstReportPath = firstReportPath;
            SecondReportPath = secondReportPath;
        }

        public string FirstReportPath { get; }

        public string SecondReportPath { get; }

        public string SaveOutputTo { get; set; }

        /// <summary>
        /// The joined file: the rows of the first report, then those of the second.
        /// </summary>
        public string ResultFile { get; private set; }

        /// <summary>
        /// Both reports (.xlsx, or a .zip holding one) have the same columns: the second's rows
        /// follow the first's under the first's header.
        /// </summary>
        protected override void RunAction()
        {
            var rows = ReadRows(FirstReportPath).Concat(ReadRows(SecondReportPath)).ToList();
            ResultFile = Path.Combine(SaveOutputTo, $"{Path.GetFileNameWithoutExtension(FirstReportPath)}+{Path.GetFileNameWithoutExtension(SecondReportPath)}.xlsx");
            MiniExcel.SaveAs(ResultFile, rows, overwriteFile: true);
        }

        private static List<IDictionary<string, object>> ReadRows(string path)
        {
            using (var stream = new MemoryStream())
            {
                if (string.Equals(Path.GetExtension(path), ".zip", System.StringComparison.OrdinalIgnoreCase))
                    using (var zip = ZipFile.Read(path))
                        zip.Entries.First(entry => entry.FileName.EndsWith(".xlsx", System.StringComparison.OrdinalIgnoreCase)).Extract(stream);
                else
                    using (var file = File.OpenRead(path))
                        file.CopyTo(stream);
                stream.Position = 0;
                return stream.Query(true).Cast<IDictionary<string, object>>().ToList();
            }
        }
    }
}
