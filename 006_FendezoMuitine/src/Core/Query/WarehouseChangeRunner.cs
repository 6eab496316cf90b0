namespace Fendezo.Muitine.Core.Query
{
    public class WarehouseChangeRunner
    {
    }
}
