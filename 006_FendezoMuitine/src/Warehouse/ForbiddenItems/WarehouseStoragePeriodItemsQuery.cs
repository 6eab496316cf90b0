/*
 * Narrows the shared restriction-item query to rows with RestrictionType equal to 2, under its own
 * query id and GUIDs. It keeps the StorageDayLimit and WarnAfterDays columns and drops
 * WarehouseCode from the default layout instead.
 */
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Warehouse.ForbiddenItems;

public class WarehouseStoragePeriodItemsQuery : WarehouseRestrictionItemsQuery
{
    protected override string SystemPickerGuid => "{5EB30973-679D-4555-AF15-50D1B19BD1F3}";
    protected override string SystemFilterGuid => "{12BE5E31-D69E-470B-B153-23EB85676204}";
    protected override string SystemGuid => "{642EDC65-5D1B-4CF2-8438-2A37DC94DDFC}";
    protected string FavoritesGuid => "{1E0D2BAD-BA47-4407-891F-400045963A39}";

    protected override void SetKeyInfo()
    {
        base.SetKeyInfo();
        QueryId = "STORAGEPERIODITEMS";
    }

    protected override void DefaultSetting(QuerySettingCore setting)
    {
        base.DefaultSetting(setting);
        setting.Columns.Remove(nameof(WarehouseRestriction.WarehouseCode).ToUpperInvariant());
    }

    protected override void FullItems()
    {
        base.FullItems();
        // The value 2 keeps these rows apart from the forbidden-items query, which filters on 1.
        Filters.Add(new FilterExpression(null, Fields[nameof(WarehouseRestriction.RestrictionType).ToUpperInvariant()], "=", new FilterValue(2)));
    }
}
