namespace Fendezo.Muitine.Customs.APS
{
    public class HxPackageManagerUiDispatcherItem
    {
    }
}
