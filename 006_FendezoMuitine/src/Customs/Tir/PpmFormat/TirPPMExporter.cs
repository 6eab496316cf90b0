/*
 * Points the PPM exporter at TirDocument as its head document type.
 */
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Customs.Tir.PpmFormat
{
    public class TirPPMExporter : PPMExporter
    {
        public override System.Type HeadDocumentType => typeof(TirDocument);
    }
}
