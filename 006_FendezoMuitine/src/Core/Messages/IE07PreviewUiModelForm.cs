namespace Fendezo.Muitine.Core.Messages
{
    public class IE07PreviewUiModelForm
    {
    }
}
