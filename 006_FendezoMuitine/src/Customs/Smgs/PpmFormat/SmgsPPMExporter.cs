/*
 * PPMExporter subclass whose HeadDocumentType reports SmgsDocument.
 */
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Customs.Smgs.PpmFormat
{
    public class SmgsPPMExporter : PPMExporter
    {
        public override System.Type HeadDocumentType => typeof(SmgsDocument);
    }
}
