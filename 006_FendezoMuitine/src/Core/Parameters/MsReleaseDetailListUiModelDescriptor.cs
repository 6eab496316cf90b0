namespace Fendezo.Muitine.Core.Parameters
{
    public class MsReleaseDetailListUiModelDescriptor
    {
    }
}
