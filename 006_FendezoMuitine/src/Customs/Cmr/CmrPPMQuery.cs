/*
 * Defines the list query for PPM export of CMR records over the cmr_01 table. DefaultItems
 * registers each field with a <<bg>> marker in its key, alias and SQL expression. The quick search
 * and default columns then look the fields up by their plain keys, such as "SPEC_KODAS".
 * GetOrmType returns cmr_01, the same type as the generic argument.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas;
using System;
using System.Text;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class CmrPPMQuery : QueryViewTemplate<cmr_01>
    {
        protected override string SystemPickerGuid => "{6D083229-59B9-4BDD-8B5C-1791650D7ACC}";

        protected override string SystemFilterGuid => "{A5B4242A-E6A2-47D5-9675-3D6B6E1E2C00}";

        protected override string SystemGuid => "{963D17A5-ECD1-493F-9EA2-646C8270DD6D}";

        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            // QueryId is assigned after the base call, so it replaces any value the base sets.
            QueryId = "PPMExport";
        }
        public CmrPPMQuery() : base() 
        {
        }

        protected override void DefaultItems()
        {
            // The format string has no placeholders or braces, so string.Format returns it
            // unchanged.
            FromExpression = string.Format(@"cmr_01 cmr_01<<bg>>");
            // Each field lists its key, the column expression, a localized caption, the data type,
            // a width and display options. The identifier, CMR number and owner fields use
            // FormCaption; the rest use Visible.
            Items.Add(new TemplateField(this, "SPEC_KODAS<<bg>>", "cmr_01<<bg>>.spec_kodas", Lang.GetString("Identifikatorius"), QueryFieldType.String, 50, QueryFieldOptions.FormCaption));
            Items.Add(new TemplateField(this, "CMR_NR<<bg>>", "cmr_01<<bg>>.cmr_nr", Lang.GetString("CmrNo"), QueryFieldType.String, 50, QueryFieldOptions.FormCaption));
            Items.Add(new TemplateField(this, "C21D<<bg>>", "cmr_01<<bg>>.c21d", Lang.GetString("Datasukurimo"), QueryFieldType.DateTime, 80, QueryFieldOptions.Visible));
            Items.Add(new TemplateField(this, "C01P1<<bg>>", "cmr_01<<bg>>.c01p1", Lang.GetString("1SenderName"), QueryFieldType.String, 100, QueryFieldOptions.Visible));
            Items.Add(new TemplateField(this, "C02P1<<bg>>", "cmr_01<<bg>>.c02p1", Lang.GetString("2ReceiversName"), QueryFieldType.String, 100, QueryFieldOptions.Visible));
            Items.Add(new TemplateField(this, "C16P1<<bg>>", "cmr_01<<bg>>.c16p1", Lang.GetString("Vezejas"), QueryFieldType.String, 100, QueryFieldOptions.Visible));
            // The owner column reads sys_oid from cmr_01.
            Items.Add(new TemplateField(this, "OWNER<<bg>>", "cmr_01<<bg>>.sys_oid", Lang.GetString("CreatedByUser"), QueryFieldType.String, 50, QueryFieldOptions.FormCaption));
        }

        protected override void DefineQuickSearch()
        {
            // Quick search covers only the identifier field.
            QuickSearch.Add(Fields["SPEC_KODAS"]);
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            setting.Columns.Add(new ColumnItem(setting, Fields["SPEC_KODAS"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["CMR_NR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["C21D"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["OWNER"], 50));
            // The three party-name columns (sender, receiver, carrier) are marked full width,
            // unlike the first four columns.
            setting.Columns.Add(new ColumnItem(setting, Fields["C01P1"], 100) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["C02P1"], 50) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["C16P1"], 50) { IsFullWidthColumn = true });

            setting.IsQuickFilterHidden = true;
            setting.AutoSave = true;
            // The query is not run on load, and the quick filter stays hidden.
            setting.RunOnload = false;
        }

        public override Type GetOrmType()
        {
            return typeof(cmr_01);
        }
    }
}
