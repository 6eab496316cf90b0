namespace Fendezo.Muitine.Basic.Classification
{
    public enum WarehouseRestrictionType
    {
        ForbiddenItem,
        StoragePeriod
    }
}
