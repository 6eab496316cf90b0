/*
 * Defines the list query used for PPM export of air waybills, backed by the air_01 table. Eight
 * text or local-time fields are registered in DefaultItems; DefaultSetting then places them as
 * columns and sets the default sort. Quick search uses only the identifier. The three GUID
 * properties give the template its fixed picker, filter and system identities.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Customs.AirWay
{
    public class AirPPMQuery : QueryViewTemplate<air_01>
    {

        protected override string SystemPickerGuid { get { return "{BF357853-7A0B-4166-92DC-2BBBF3896865}"; } }
        protected override string SystemFilterGuid { get { return "{BA76CF84-AFC8-4066-89C6-C650133C99DD}"; } }
        protected override string SystemGuid { get { return "{51B8BC4C-3A53-4A67-BD31-FC12D02FB76E}"; } }
        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            // QueryId is set after the base key setup, so "PPMExport" is the value that holds.
            QueryId = "PPMExport";
        }
        public AirPPMQuery()
        {
        }
        protected override void DefaultItems()
        {
            // The format string contains no placeholders, so an empty argument array returns it
            // unchanged.
            FromExpression = string.Format("air_01 air_01<<bg>>", System.Array.Empty<object>());

            // The identifier and owner fields are marked DenyModify; all other fields are marked
            // DenyInsert.
            Items.Add(new TemplateField(this, "AIR_ID<<bg>>", "air_01<<bg>>.air_id", Lang.GetString("Identifikatorius"), QueryFieldType.Text, 50, QueryFieldOptions.DenyModify, null, null));
            Items.Add(new TemplateField(this, "AWI_PAV1<<bg>>", "air_01<<bg>>.awi_pav1", Lang.GetString("AirWaybillIssuedBy"), QueryFieldType.Text, 100, QueryFieldOptions.DenyInsert, null, null));
            Items.Add(new TemplateField(this, "SNT_PAV1<<bg>>", "air_01<<bg>>.snt_pav1", Lang.GetString("ShipperNameAndAddress"), QueryFieldType.Text, 100, QueryFieldOptions.DenyInsert, null, null));
            Items.Add(new TemplateField(this, "GAV_PAV1<<bg>>", "air_01<<bg>>.gav_pav1", Lang.GetString("ConsigneeNameAddress"), QueryFieldType.Text, 100, QueryFieldOptions.DenyInsert, null, null));
            Items.Add(new TemplateField(this, "SYS_DAT<<bg>>", "air_01<<bg>>.sys_dat", Lang.GetString("SignDate"), QueryFieldType.LocalTime, 80, QueryFieldOptions.DenyInsert, null, null));
            Items.Add(new TemplateField(this, "SIG_CARR<<bg>>", "air_01<<bg>>.sig_carr", Lang.GetString("SignDate"), QueryFieldType.Text, 100, QueryFieldOptions.DenyInsert, null, null));
            Items.Add(new TemplateField(this, "PL_CARR<<bg>>", "air_01<<bg>>.pl_carr", Lang.GetString("SignPlace"), QueryFieldType.Text, 100, QueryFieldOptions.DenyInsert, null, null));
            // The OWNER field reads the sys_oid column.
            Items.Add(new TemplateField(this, "OWNER<<bg>>", "air_01<<bg>>.sys_oid", Lang.GetString("CreatedByUser"), QueryFieldType.Text, 50, QueryFieldOptions.DenyModify, null, null));
        }

        protected override void DefineQuickSearch()
        {
            QuickSearch.Add(Fields["AIR_ID"]);
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            // Four columns use their own widths (50, 100, 100, 50); the four added after them are
            // marked full width.
            setting.Columns.Add(new ColumnItem(setting, Fields["AIR_ID"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["AWI_PAV1"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["SNT_PAV1"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["OWNER"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["GAV_PAV1"], 100)
            {
                IsFullWidthColumn = true
            });
            setting.Columns.Add(new ColumnItem(setting, Fields["SYS_DAT"], 80)
            {
                IsFullWidthColumn = true
            });
            setting.Columns.Add(new ColumnItem(setting, Fields["SIG_CARR"], 100)
            {
                IsFullWidthColumn = true
            });
            setting.Columns.Add(new ColumnItem(setting, Fields["PL_CARR"], 100)
            {
                IsFullWidthColumn = true
            });
            // Rows sort on SYS_DAT descending, so the most recent signing date comes first.
            setting.Sort.Add(new SortItem(null, Fields["SYS_DAT"], QuerySortType.Down));
            setting.IsQuickFilterHidden = true;
            setting.AutoSave = true;
            // The quick filter is hidden, settings are saved automatically, and RunOnload is off.
            setting.RunOnload = false;
        }

        public override System.Type GetOrmType()
        {
            return typeof(air_01);
        }
    }
}
