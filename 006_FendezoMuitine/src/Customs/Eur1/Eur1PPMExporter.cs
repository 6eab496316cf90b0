/*
 * Names Eur1Document as the head document type for the inherited PPMExporter behaviour.
 */
namespace Fendezo.Muitine.Customs.EUR1
{
    public class Eur1PPMExporter : PPMExporter
    {
        public override System.Type HeadDocumentType => typeof(Eur1Document);
    }
}
