using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using System;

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
        /// The layout of the PMF files is not in the repository, so they cannot be written; the
        /// runner reports that.
        /// </summary>
        protected override void RunAction()
        {
            throw new NotSupportedException(nameof(PMFconverter));
        }
    }
}
