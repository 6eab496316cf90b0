namespace Fendezo.Muitine.Core.Messages
{
    public class IE0744PreviewUiModelDescriptor
    {
    }
}
