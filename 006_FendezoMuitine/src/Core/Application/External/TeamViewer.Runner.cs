/*
 * Configures the shared download-and-run flow for another external tool: the zip to fetch, the
 * folder under app to unpack it into, and the executable to start.
 */
using Fendezo.Framework;
using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Resources;
using Microsoft.Extensions.Logging;
using System.Data.Linq;

namespace Fendezo.Muitine.Core.Application.External
{
    public class TeamViewerRunner : ExternalApplicationRunner {
        public TeamViewerRunner(MuitineEnvironment environment, ILogger logger = null) : base(environment, logger) {
        }

        protected override string DownloadFileName {
            get { return "teamviewerqs.zip"; }
        }

        protected override string ApplicationLocalDirectory {
            get { return "TeamViewer"; }
        }

        protected override string ExecutableName {
            get { return "teamviewerqs.exe"; }
        }

        /// <summary>
        /// An empty command line, so the executable starts with its own defaults and needs no
        /// database lookup.
        /// </summary>
        protected override string GetArguments() {
            return "";
        }
    }
}
