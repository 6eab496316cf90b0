/*
 * Defines a query view over tir_01 rows for PPM export. DefaultItems sets the FROM source and
 * registers ten fields whose names and columns carry a <<bg>> marker. DefineQuickSearch and
 * DefaultSetting look those fields up by their bare names. The saved setting shows seven of them
 * as default columns, hides the quick filter, saves automatically and does not run on load.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Customs.Tir
{
    public class TirPPMQuery : QueryViewTemplate<tir_01>
    {
        protected override string SystemPickerGuid => "{25A13565-88A5-48CB-B553-6DBEBD07C529}";
        protected override string SystemFilterGuid => "{8B17BACF-5369-433B-AC53-AE8D66DCACE8}";
        protected override string SystemGuid => "{B2F0B19B-1F9F-4AD3-A7BE-0B2A94F1E27A}";

        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            // Because this assignment comes after base.SetKeyInfo, "PPMExport" replaces any
            // QueryId that the base set.
            QueryId = "PPMExport";
        }

        public TirPPMQuery():base()
        {
        }

        protected override void DefaultItems()
        {
            FromExpression = $"tir_01 tir_01<<bg>>";
            // TIR_ID is the string primary key with width 50. Fields that give no type fall back
            // to the constructor's default type.
            Items.Add(new TemplateField(this, "TIR_ID<<bg>>", "tir_01<<bg>>.tir_id", Klevas.Lang.GetString("Identifikatorius"), QueryFieldType.String, 50, QueryFieldOptions.PrimaryKey));
            Items.Add(new TemplateField(this, "T04P<<bg>>", "tir_01<<bg>>.t04p1", Klevas.Lang.GetString("4TIRTuretojoPavad"), fieldOptions: QueryFieldOptions.Order, width: 100));
            Items.Add(new TemplateField(this, "T04A<<bg>>", "tir_01<<bg>>.t04a1", Klevas.Lang.GetString("4TIRTuretojoAdresas"), fieldOptions: QueryFieldOptions.Order, width: 100));
            Items.Add(new TemplateField(this, "T04S<<bg>>", "tir_01<<bg>>.t04s", Klevas.Lang.GetString("4TIRTuretojoSalis"), fieldOptions: QueryFieldOptions.Order, width: 100));
            Items.Add(new TemplateField(this, "T05S<<bg>>", "tir_01<<bg>>.t05s", Klevas.Lang.GetString("IsvykimoSalisYs"), width: 50, fieldOptions: QueryFieldOptions.Order));
            Items.Add(new TemplateField(this, "T06S<<bg>>", "tir_01<<bg>>.t06s", Klevas.Lang.GetString("6PaskirtiesSalis"), width: 50, fieldOptions: QueryFieldOptions.Order));

            // Of the signing place, date and signature fields, only T14D is typed as Date.
            Items.Add(new TemplateField(this, "T14V<<bg>>", "tir_01<<bg>>.t14v", Klevas.Lang.GetString("SignPlace"), fieldOptions: QueryFieldOptions.Order, width: 100));
            Items.Add(new TemplateField(this, "T14D<<bg>>", "tir_01<<bg>>.t14d", Klevas.Lang.GetString("SignDate"), type: QueryFieldType.Date, fieldOptions: QueryFieldOptions.Order, width: 50));
            Items.Add(new TemplateField(this, "T15P<<bg>>", "tir_01<<bg>>.t15p", Klevas.Lang.GetString("15Parasas"), fieldOptions: QueryFieldOptions.Order, width: 50));

            // OWNER maps sys_oid and is also flagged PrimaryKey, so two fields carry that option.
            Items.Add(new TemplateField(this, "OWNER<<bg>>", "tir_01<<bg>>.sys_oid", Klevas.Lang.GetString("CreatedByUser"), width: 50, fieldOptions: QueryFieldOptions.PrimaryKey));
        }

        protected override void DefineQuickSearch()
        {
            // Quick search covers only the carnet identifier.
            QuickSearch.Add(Fields["TIR_ID"]);
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            // The holder name, address and country fields are defined but are not default columns.
            // The last three columns are set to full width.
            setting.Columns.Add(new ColumnItem(setting, Fields["TIR_ID"]));
            setting.Columns.Add(new ColumnItem(setting, Fields["T05S"]));
            setting.Columns.Add(new ColumnItem(setting, Fields["T06S"]));
            setting.Columns.Add(new ColumnItem(setting, Fields["OWNER"], width: 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["T14V"]) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["T14D"], 50) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["T15P"], 50) { IsFullWidthColumn = true });

            setting.IsQuickFilterHidden = true;
            setting.AutoSave = true;
            // With RunOnload false, the list stays empty until the query is started.
            setting.RunOnload = false;
        }

        public override System.Type GetOrmType()
        {
            // Returns tir_01, the same type as the template's generic argument.
            return typeof(BD.tir_01);
        }
    }
}
