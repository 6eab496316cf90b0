/*
 * Holds the setup shared by the warehouse restriction queries over WarehouseRestriction rows: a
 * query id, a hidden quick filter, an ascending sort by FromCode, and a WarehouseProcedure column
 * shown as text through GetStatusDescription. Subclasses call each base method first, then remove
 * columns and add their own RestrictionType filter.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Warehouse.ForbiddenItems;

public class WarehouseRestrictionItemsQuery : QueryViewTemplate<WarehouseRestriction>
{
    protected override void SetKeyInfo()
    {
        base.SetKeyInfo();
        QueryId = "FORBIDENITEMS";
    }

    protected override void DefaultSetting(QuerySettingCore setting)
    {
        base.DefaultSetting(setting);

        setting.IsQuickFilterHidden = true;

        setting.Sort.Add(new SortItem(null, Fields[nameof(WarehouseRestriction.FromCode).ToUpperInvariant()], QuerySortType.Ascending));
    }

    protected override void SetOptions()
    {
        base.SetOptions();
        TemplateField procedure = Fields[nameof(WarehouseRestriction.WarehouseProcedure).ToUpperInvariant()];
        procedure.Type = QueryFieldType.ValueDescriptionList;
        procedure.ValueDescriptionGetter = item => GetStatusDescription(item);
    }

    /// <summary>
    /// Maps a stored value to display text. The All value gets a "* - " prefix and a localized
    /// label. Other values are cast to WarehouseProcedure. Null, or a value Convert.ToInt32
    /// rejects, falls back to MemoryDrawer.
    /// </summary>
    protected string GetStatusDescription(object item)
    {
        WarehouseProcedure warehouseProcedure = WarehouseProcedure.MemoryDrawer;
        try
        {
            if (item != null && Convert.ToInt32(item) == Convert.ToInt32(WarehouseProcedure.All)) return $"* - {Lang.GetString("AllWarehouseProcedure")}";
            if (item != null) warehouseProcedure = (WarehouseProcedure)Convert.ToInt32(item);
        }
        catch (Exception) { }
        return warehouseProcedure.ToTitle();
    }
}
