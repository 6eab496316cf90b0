using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Warehouse.ForbiddenItems
{
    public class WarehouseRestriction : ClassificationOrmEntityRow
    {
    }
}
