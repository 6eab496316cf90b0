namespace Fendezo.Muitine.Customs.Bd
{
    public class WarehouseDataImporter
    {
    }
}
