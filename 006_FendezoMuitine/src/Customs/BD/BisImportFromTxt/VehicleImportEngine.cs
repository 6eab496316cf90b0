using Fendezo.Framework.Core.Application;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    /// <summary>
    /// Imports the vehicles of list D18 or D21 from a text file.
    /// </summary>
    public class VehicleImportEngine : TxtImportEngine<VehicleImportOptions, IdentityCrossingBorderListItem>
    {
        public VehicleImportEngine(ApplicationEnvironmentCore environment, BDDocument document) : base(environment, document)
        {
        }
    }
}
