namespace Fendezo.Muitine.Warehouse.Runners
{
    public class StorageDetailTaxesCalculator
    {
    }
}
