/*
 * PPM exporter whose head document type is ApsDocument; everything else comes from PPMExporter.
 */
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ApsPPMExporter : PPMExporter
    {
        public override System.Type HeadDocumentType => typeof(Fendezo.Muitine.Customs.APS.ApsDocument);
    }
}
