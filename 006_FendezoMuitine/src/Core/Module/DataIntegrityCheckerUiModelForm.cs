namespace Fendezo.Muitine.Core.Module
{
    public class DataIntegrityCheckerUiModelForm
    {
    }
}
