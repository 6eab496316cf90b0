namespace Fendezo.Muitine.Customs
{
    public class BdPPMExporter : PPMExporter
    {
    }
}
