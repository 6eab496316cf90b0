/*
 * A PPMExporter whose head document type is BDDocument.
 */
namespace Fendezo.Muitine.Customs
{
    public class BdPPMExporter : PPMExporter
    {
        public override System.Type HeadDocumentType => typeof(Fendezo.Muitine.Customs.BD.BDDocument);
    }
}
