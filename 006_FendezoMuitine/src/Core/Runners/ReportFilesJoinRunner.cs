using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using System;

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
        /// The layout of the report files is not in the repository, so they cannot be joined; the
        /// runner reports that.
        /// </summary>
        protected override void RunAction()
        {
            throw new NotSupportedException(nameof(ReportFilesJoinRunner));
        }
    }
}
