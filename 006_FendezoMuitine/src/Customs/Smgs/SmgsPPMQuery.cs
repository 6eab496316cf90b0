/*
 * Defines the PPM export query over the smgs_01 table. It names the query, declares eight fields,
 * makes the identifier the quick-search field, and sets the default columns, sort and run options.
 * Field keys and SQL aliases carry the <<bg>> marker, while DefineQuickSearch and DefaultSetting
 * look fields up by the bare name, so those lookups depend on how the base template handles that
 * marker.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using System;
using System.Data;
using System.Text;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SmgsPPMQuery : QueryViewTemplate<smgs_01>
    {
        /// <summary>
        /// These are fixed identifiers that the base template reads for the picker, the filter and
        /// the query; they are constants, not generated per instance.
        /// </summary>
        protected override string SystemPickerGuid
        {
            get { return "{506C30C3-A840-4998-9966-47B1FBF7FBB1}"; }
        }

        protected override string SystemFilterGuid
        {
            get { return "{2D013C45-4C44-4EA6-BC48-93D389B1E42C}"; }
        }

        protected override string SystemGuid
        {
            get { return "{4D88B536-3A10-4126-910F-49ECC0B0C254}"; }
        }

        protected override void SetKeyInfo()
        {
            // QueryId is assigned after the base call, so this value replaces any id the base
            // sets.
            base.SetKeyInfo();

            QueryId = "PPMExport";
        }

        public SmgsPPMQuery()
        {
        }

        protected override void DefaultItems()
        {
            FromExpression = string.Format("smgs_01 smgs_01<<bg>>");

            // The identifier and OWNER fields are marked NoInsterting and the rest NoEditing;
            // OWNER reads the sys_oid column.
            Items.Add(new TemplateField(this, "SMGS_ID<<bg>>", "smgs_01<<bg>>.smgs_id", Lang.GetString("Identifikatorius"), QueryFieldType.String, 50, QueryFieldOptions.NoInsterting));
            Items.Add(new TemplateField(this, "SYS_DAT<<bg>>", "smgs_01<<bg>>.sys_dat", Lang.GetString("Datasukurimo"), QueryFieldType.DateTime, 100, QueryFieldOptions.NoEditing));
            Items.Add(new TemplateField(this, "S25NR1<<bg>>", "smgs_01<<bg>>.s25nr1", Lang.GetString("251SiuntosNr"), QueryFieldType.String, 100, QueryFieldOptions.NoEditing));
            Items.Add(new TemplateField(this, "S25NR2<<bg>>", "smgs_01<<bg>>.s25nr2", Lang.GetString("252SiuntosNr"), QueryFieldType.String, 100, QueryFieldOptions.NoEditing));
            Items.Add(new TemplateField(this, "S25NR3<<bg>>", "smgs_01<<bg>>.s25nr3", Lang.GetString("253SiuntosNr"), QueryFieldType.String, 100, QueryFieldOptions.NoEditing));
            Items.Add(new TemplateField(this, "S01P1<<bg>>", "smgs_01<<bg>>.s01p1", Lang.GetString("1SiuntejoPavad"), QueryFieldType.String, 100, QueryFieldOptions.NoEditing));
            Items.Add(new TemplateField(this, "S05P1<<bg>>", "smgs_01<<bg>>.s05p1", Lang.GetString("5GavejoPavad"), QueryFieldType.String, 100, QueryFieldOptions.NoEditing));
            Items.Add(new TemplateField(this, "OWNER<<bg>>", "smgs_01<<bg>>.sys_oid", Lang.GetString("CreatedByUser"), QueryFieldType.String, 50, QueryFieldOptions.NoInsterting));
        }

        protected override void DefineQuickSearch()
        {
            QuickSearch.Add(Fields["SMGS_ID"]);
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            // Columns appear in this order: identifier, creation date, the three shipment numbers
            // and owner, and then the sender and recipient names as full-width columns.
            setting.Columns.Add(new ColumnItem(setting, Fields["SMGS_ID"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["SYS_DAT"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["S25NR1"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["S25NR2"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["S25NR3"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["OWNER"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["S01P1"], 100) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["S05P1"], 80) { IsFullWidthColumn = true });

            // Newest records come first because the creation date is sorted in descending order.
            setting.Sort.Add(new SortItem(null, Fields["SYS_DAT"], QuerySortType.Desc));

            setting.IsQuickFilterHidden = true;
            setting.AutoSave = true;
            // The query does not run when the list opens, the quick filter is hidden, and settings
            // are saved automatically.
            setting.RunOnload = false;
        }

        /// <summary>
        /// Matches the generic type argument given to the base template.
        /// </summary>
        public override Type GetOrmType()
        {
            return typeof(smgs_01);
        }
    }
}
