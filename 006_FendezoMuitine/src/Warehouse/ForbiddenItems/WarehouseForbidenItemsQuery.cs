/*
 * Narrows the shared restriction-item query to one restriction type. It keeps the base sort and
 * procedure column setup. It removes StorageDayLimit and WarnAfterDays from the default layout.
 * After the base items are built, it adds a fixed filter of RestrictionType equal to 1.
 */
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Warehouse.ForbiddenItems;

public class WarehouseForbidenItemsQuery : WarehouseRestrictionItemsQuery
{
    protected override string SystemPickerGuid => "{58D81E10-97D7-4CE0-AE41-99090B0CF213}";
    protected override string SystemFilterGuid => "{3F0E0AA1-EF13-4D03-B8AB-1ADEA8201942}";
    protected override string SystemGuid => "{0A6DA0BA-14B4-4DCF-9AFC-55B3147EC743}";
    protected string FavoritesGuid => "{0A6DA0BA-14B4-4DCF-9AFC-55B3147EC743}";

    protected override void SetKeyInfo()
    {
        base.SetKeyInfo();
        QueryId = "FORBIDENITEMS";
    }

    protected override void DefaultSetting(QuerySettingCore setting)
    {
        base.DefaultSetting(setting);
        setting.Columns.Remove(nameof(WarehouseRestriction.StorageDayLimit).ToUpperInvariant());
        setting.Columns.Remove(nameof(WarehouseRestriction.WarnAfterDays).ToUpperInvariant());
    }

    protected override void FullItems()
    {
        base.FullItems();
        // This runs after base.FullItems. The fixed value 1 is the only thing that separates these
        // rows from the storage-period query, which filters on 2.
        Filters.Add(new FilterExpression(null, Fields[nameof(WarehouseRestriction.RestrictionType).ToUpperInvariant()], "=", new FilterValue(1)));
    }

    public WarehouseForbidenItemsQuery()
    {
    }
}
