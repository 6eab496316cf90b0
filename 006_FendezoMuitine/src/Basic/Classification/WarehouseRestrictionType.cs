/*
 * The two values are numbered from 1, so the default value 0 has no name.
 */
namespace Fendezo.Muitine.Basic.Classification
{
    public enum WarehouseRestrictionType
    {
        ForbiddenItem = 1,
        StoragePeriod = 2
    }
}
