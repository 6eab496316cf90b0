/*
 * Reuses PPMExporter unchanged and only names AtrDocument as the head document type.
 */
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Customs.ATR.Print
{
    public class AtrPPMExporter : PPMExporter
    {
        public override System.Type HeadDocumentType => typeof(AtrDocument);
    }
}
