/*
 * Runs the shared PPM export with AirDocument as the head document type.
 */
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Customs.AirWay.PpmFormat
{
    public class AirPPMExporter : PPMExporter
    {
        public override System.Type HeadDocumentType => typeof(AirDocument);
    }
}
