namespace Fendezo.Muitine.Warehouse
{
    public class MsReleaseHeadUiModelDescriptor
    {
    }
}
