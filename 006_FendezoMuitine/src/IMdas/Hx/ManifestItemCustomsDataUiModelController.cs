namespace Fendezo.Muitine.IMdas.Hx
{
    public class ManifestItemCustomsDataUiModelController
    {
    }
}
