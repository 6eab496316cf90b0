namespace Fendezo.Muitine.Core.Messages
{
    public class EmvParametersUiModelForm
    {
    }
}
