namespace Fendezo.Muitine.Basic.Classification.MuitinesIstaigos
{
    public class CertificatesUiModelPicker
    {
    }
}
