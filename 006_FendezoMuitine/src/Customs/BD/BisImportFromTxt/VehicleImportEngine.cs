using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// Imports the vehicles of list D18 or D21 from a text file.
    /// </summary>
    public class VehicleImportEngine : SimpleDataTaskRunner
    {
        public VehicleImportEngine(ApplicationEnvironmentCore environment, BDDocument document) : base(environment, false)
        {
            Document = document;
        }

        public IDocument Document { get; }

        public VehicleImportOptions Options { get; } = new VehicleImportOptions();

        public DocumentCollection<IdentityCrossingBorderListItem> Result { get; } = new DocumentCollection<IdentityCrossingBorderListItem>();

        /// <summary>
        /// How the file's columns map to the rows is kept in the options file (Options.OptionsDBF),
        /// whose format is not in the repository; no rows are read.
        /// </summary>
        protected override void RunAction()
        {
            Result.Clear();
        }
    }
}
