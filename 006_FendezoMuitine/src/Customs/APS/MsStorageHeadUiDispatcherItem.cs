namespace Fendezo.Muitine.Customs.APS
{
    public class MsStorageHeadUiDispatcherItem
    {
    }
}
