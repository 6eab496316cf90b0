/*
 * Defines a query over the bd_01 table for the PPM export list, and a list descriptor that runs
 * the query and opens the chosen record. BdPPMQuery declares the selectable fields, the
 * quick-search field and the default column layout. BdPPMUiModelListDescriptor wraps a new
 * BdPPMQuery in a QueryEngine. For the selected grid row it reads the d07 key, picks a document
 * type from the BDK_POZ and DS4 columns, and passes both to PpmController.
 */
using Fendezo.Framework.Core;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.PPMExport;
using System;
using System.Data;
using System.Windows.Forms;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdPPMQuery : QueryViewTemplate<bd_01>
    {
        protected override string SystemPickerGuid => "{0C00B274-D808-4EF7-A3AD-F5442295BBCF}";
        protected override string SystemFilterGuid => "{C754DB7A-A19C-4833-9923-0B003832FEDB}";
        protected override string SystemGuid => "{EDBAC814-603B-488C-80E2-4E9D4A1B7C7A}";

        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            // QueryId is assigned after the base call, so this value replaces any value
            // base.SetKeyInfo sets.
            base.QueryId = "PPMExport";
        }

        public BdPPMQuery() { }

        protected override void DefaultItems()
        {
            // The field expressions below qualify their columns with the alias bd_01{Bg} built
            // here, so they must use the same Bg.
            FromExpression = string.Format("bd_01 bd_01{0}", Bg);

            Items.Add(new TemplateField(this, "D07" + Bg, $"bd_01{Bg}.d07", Lang.GetString("Identifikatorius"), QueryFieldType.String, filterWidth: 50));
            // The number is computed, not read. For any set other than TR it joins drn1 and drn2,
            // so drn1 "AB" and drn2 "123" give "AB123". For TR it shows nctsrn instead. The
            // columns here are unqualified, unlike in the other fields.
            Items.Add(new TemplateField(this, "DRN" + Bg, "IIF(d001 != \"TR\", drn1 + drn2, nctsrn)", Lang.GetString("NumberLRN"), QueryFieldType.String, filterWidth: 50, options: QueryFieldOptions.IsReadOnly));
            Items.Add(new TemplateField(this, "D001" + Bg, $"bd_01{Bg}.d001", Lang.GetString("BDRinkinys"), QueryFieldType.String, filterWidth: 50, options: QueryFieldOptions.IsReadOnly));
            Items.Add(new TemplateField(this, "BDDA" + Bg, $"bd_01{Bg}.bdda", Lang.GetString("Datasukurimo"), QueryFieldType.Date, filterWidth: 80, options: QueryFieldOptions.IsReadOnly));

            Items.Add(new TemplateField(this, "D02P1" + Bg, $"bd_01{Bg}.d02p1", Lang.GetString("T2Siuntejopavad"), QueryFieldType.String, filterWidth: 50, options: QueryFieldOptions.IsReadOnly));
            Items.Add(new TemplateField(this, "D08P1" + Bg, $"bd_01{Bg}.d08p2", Lang.GetString("L8Gavejopavad"), QueryFieldType.String, filterWidth: 50, options: QueryFieldOptions.IsReadOnly));

            Items.Add(new TemplateField(this, "BDK_POZ" + Bg, $"bd_01{Bg}.bdk_poz", "BDK", QueryFieldType.Checkbox, filterWidth: 50));
            Items.Add(new TemplateField(this, "OWNER" + Bg, $"bd_01{Bg}.bdown", Lang.GetString("CreatedByUser"), QueryFieldType.String, filterWidth: 50));
            Items.Add(new TemplateField(this, "DS4" + Bg, $"bd_01{Bg}.ds4", Lang.GetString("BdRusis"), QueryFieldType.Number, filterWidth: 20));
        }

        protected override void DefineQuickSearch()
        {
            // Quick search covers only the computed DRN number.
            QuickSearch.Add(Fields["DRN"]);
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            // Columns are added in display order. The two party-name columns get the largest
            // width, 350, and are marked full width.
            setting.Columns.Add(new ColumnItem(setting, Fields["DRN"], 170));
            setting.Columns.Add(new ColumnItem(setting, Fields["BDDA"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D001"], 30));
            setting.Columns.Add(new ColumnItem(setting, Fields["BDK_POZ"], 20));
            setting.Columns.Add(new ColumnItem(setting, Fields["DS4"], 20));
            setting.Columns.Add(new ColumnItem(setting, Fields["OWNER"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["D02P1"], 350) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["D08P1"], 350) { IsFullWidthColumn = true });

            setting.IsQuickFilterHidden = true;
            setting.AutoSave = true;
            // With RunOnload off, the query is not run when the view loads.
            setting.RunOnload = false;
        }

        public override Type GetOrmType()
        {
            return typeof(bd_01);
        }
    }
    public class BdPPMUiModelListDescriptor : PPMUiModelListDescriptor
    {
        /// <summary>
        /// Each descriptor builds its own BdPPMQuery and QueryEngine over the shared
        /// MuitineApplication.Environment.
        /// </summary>
        public BdPPMUiModelListDescriptor() : base(new QueryEngine(MuitineApplication.Environment, new BdPPMQuery(), false, true))
        {
            
        }

        public override void OpenSelectedDocument()
        {
            // This check comes before any row access, because DocumentType reads SelectedRow again
            // without checking it.
            if (GridContents.SelectedRow == null)
                throw new FendezoException(Lang.GetString("NeraAktyvausIraso"));

            var dataRow = GridContents.SelectedRow.Data as DataRow;
            // d07 is the identifier column behind the D07 field, and DataRowKey names the same
            // column. It is passed to the controller as text.
            var key = dataRow["d07"].ToString();

            PpmController.OpenDocument(key, DocumentType);
        }

        public override string DataRowKey => "d07";

        public override MuitineDocumentType DocumentType
        {
            get
            {
                var controlResult = 6;
                var exit = 9;
                var dataRow = GridContents.SelectedRow.Data as DataRow;
                // The as casts give null when a cell is DBNull or holds another boxed type, so
                // such rows count as having no flag or no value instead of throwing.
                var bdk = dataRow["BDK_POZ"] as bool?;
                var destination = dataRow["DS4"] as decimal?;

                var types = MuitineDocumentType.BD_ARRIVAL;

                // The order of the checks sets the priority. A true BDK_POZ gives BD_CONTROLRESULT
                // whatever DS4 holds. Otherwise a DS4 of 6 gives BD_DESTINATION and 9 gives
                // BD_EXPORT. Any other value, or a null DS4, falls through to BD_ARRIVAL. For
                // example, BDK_POZ false with DS4 9 yields BD_EXPORT.
                if (bdk != null && bdk == true)
                    types = MuitineDocumentType.BD_CONTROLRESULT;
                else if (destination != null && destination == controlResult)
                    types = MuitineDocumentType.BD_DESTINATION;
                else if (destination != null && destination == exit)
                    types = MuitineDocumentType.BD_EXPORT;

                return types;
            }
        }

        public override Type HeadObjectType => typeof(BDDocument);
    }
}
