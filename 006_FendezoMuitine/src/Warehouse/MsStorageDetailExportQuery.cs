/*
 * Defines the default layout of an export query over storage details. It reuses the preview query
 * and changes only the identifiers, columns, sort order, row limit and quick search. Each
 * overridden hook calls its base version first, then adds to it or overrides values.
 */
using System.Xml.Linq;
using System.Collections.Generic;
using Fendezo.Framework.Resources;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.TraderRegister;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Warehouse;
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Warehouse
{
  public class MsStorageDetailExportQuery : MsStorageDetailPreviewQuery
  {
    /// <summary>
    /// These GUIDs differ from the preview query's own, and DefaultGuid exposes SystemGuid as a
    /// public read-only value.
    /// </summary>
    protected override string SystemPickerGuid { get => "{17B1126E-213B-412F-B18B-ABA51551F376}"; }
    protected override string SystemFilterGuid { get => "{C49450C3-F9D3-41A7-86EE-F1FECAD1F8C3}"; }
    protected override string SystemGuid { get => "{7C46957C-D733-464C-B506-A317F892CF42}"; }
    public string DefaultGuid { get => SystemGuid; }

    protected override void DefaultSetting(QuerySettingCore setting)
    {
      setting.Columns.Add(new ColumnItem(setting, Fields["REFERENCESDSH"], 80));
      setting.Columns.Add(new ColumnItem(setting, Fields["SEQUENCENUMBERSD"], 40));
      setting.Columns.Add(new ColumnItem(setting, Fields["OWNERNAMESD"], 80));
      setting.Columns.Add(new ColumnItem(setting, Fields["DECLARATIONMRNSDSH"], 120));

      setting.Columns.Add(new ColumnItem(setting, Fields["CONSIGNMENTDATESDSH"], 75));
      setting.Columns.Add(new ColumnItem(setting, Fields["COMMODITYCODESD"], 70));
      // The description column is the only one marked IsFullWidthColumn.
      setting.Columns.Add(new ColumnItem(setting, Fields["DESCRIPTIONSD"], 350) { IsFullWidthColumn = true });
      setting.Columns.Add(new ColumnItem(setting, Fields["UNITSD"], 40));
      setting.Columns.Add(new ColumnItem(setting, Fields["AMOUNTSD"], 80));
      setting.Columns.Add(new ColumnItem(setting, Fields["VALUESD"], 70));
      setting.Columns.Add(new ColumnItem(setting, Fields["BALANCEAMOUNTSD"], 80));
      setting.Columns.Add(new ColumnItem(setting, Fields["RESERVEDAMOUNTSD"], 80));
      setting.Columns.Add(new ColumnItem(setting, Fields["IDSD"], 8));

      // Rows are ordered by reference, then by consignment date within each reference, both
      // ascending.
      setting.Sort.Add(new SortItem(null, Fields["REFERENCESDSH"], QuerySortType.Ascending));
      setting.Sort.Add(new SortItem(null, Fields["CONSIGNMENTDATESDSH"], QuerySortType.Ascending));
      // IDSD is added above and then removed by name, so it is not among the default columns.
      setting.Columns.Remove("IDSD");

      setting.SelectAllRecords = 0;
      setting.AutoSave = false;
      setting.IsQuickFilterHidden = false;

      // Caps the default query at 500 rows.
      setting.Limit = 500;
    }

    protected override void SetKeyInfo()
    {
      base.SetKeyInfo();
      // Set after base.SetKeyInfo, so this id replaces whatever the base assigned.
      QueryId = "StorageDetailExport";
    }

    protected override void DefineQuickSearch()
    {
      base.DefineQuickSearch();
      // The declaration MRN field joins the quick-search fields defined by the base.
      QuickSearch.Add(Fields["DECLARATIONMRNSDSH"]);
    }
  }
}
