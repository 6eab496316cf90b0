/*
 * Changes only HeadDocumentType from PPMExporter, which returns typeof(CmrDocument).
 */
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Customs.Cmr.PpmFormat
{
    public class CmrPPMExporter : PPMExporter
    {
        public override System.Type HeadDocumentType => typeof(CmrDocument);
    }
}
