using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Warehouse.Print.Circulation
{
    /// <summary>
    /// Makes, joins or opens the warehouse circulation reports, as Action says.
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
        /// The layout of the circulation reports is not in the repository, so they cannot be made;
        /// the runner reports that.
        /// </summary>
        protected override void RunAction()
        {
            throw new NotSupportedException($"{nameof(CirculationReportManager)}.{Action}");
        }
    }
}
