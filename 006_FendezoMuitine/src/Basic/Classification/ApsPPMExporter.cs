using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ApsPPMExporter : PPMExporter
    {
    }
}
