/*
 * Defines the EUR.1 list used for PPM export. A query template over table eur_01 declares seven
 * aliased fields, a quick search on the identifier and default columns sorted by identifier
 * descending. The list descriptor runs that query through a QueryEngine. When a row is opened, it
 * passes the row's eur1_id and the Eur document type to the PPM controller.
 */
using System;
using System.Text;
using Fendezo.Framework.Core;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Customs.EUR1;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Customs.Eur1
{
    public class Eur1PPMQuery : QueryViewTemplate<eur_01>
    {

        #region protected properties

        protected override string SystemPickerGuid
        {
            get
            {
                return "{506C30C3-A840-4998-9966-47B1FBF7FBB1}";
            }
        }
        protected override string SystemFilterGuid
        {
            get
            {
                return "{2D013C45-4C44-4EA6-BC48-93D389B1E42C}";
            }
        }
        protected override string SystemGuid
        {
            get
            {
                return "{4D88B536-3A10-4126-910F-49ECC0B0C254}";
            }
        }
        #endregion

        #region protected methods

        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            // Runs after base.SetKeyInfo so this QueryId replaces any value the base assigned.
            this.QueryId = "PPMExport";
        }

        #endregion
        #region costructors

        public Eur1PPMQuery()
        {

        }

        protected override void DefaultItems()
        {
            // The format string has no braces and gets no arguments, so it comes back unchanged as
            // the FROM clause: table eur_01 with alias eur_01<<bg>>.
            FromExpression = string.Format(
"eur_01 eur_01<<bg>>");

            // EUR1_ID and OWNER are shown read-only, while the other five fields allow filtering
            // and sorting; the widths are 50 for these two and 100 for the rest.
            Items.Add(new TemplateField(this, "EUR1_ID<<bg>>", "eur_01<<bg>>.eur1_id", Lang.GetString("Identifikatorius"), QueryFieldType.Text, 50, QueryFieldOptions.Show | QueryFieldOptions.ReadOnly));
            
            Items.Add(new TemplateField(this, "EUR1_NR<<bg>>", "eur_01<<bg>>.eur1_nr", Lang.GetString("EurNr"), QueryFieldType.Text, 100, QueryFieldOptions.Filter | QueryFieldOptions.Sort));
            Items.Add(new TemplateField(this, "E01P1<<bg>>", "eur_01<<bg>>.e01p1", Lang.GetString("EksportPavad"), QueryFieldType.Text, 100, QueryFieldOptions.Filter | QueryFieldOptions.Sort));
            Items.Add(new TemplateField(this, "E03P1<<bg>>", "eur_01<<bg>>.e03p1", Lang.GetString("ImportPavad"), QueryFieldType.Text, 100, QueryFieldOptions.Filter | QueryFieldOptions.Sort));
            Items.Add(new TemplateField(this, "E12V<<bg>>", "eur_01<<bg>>.e12v", Lang.GetString("T12Vieta"), QueryFieldType.Text, 100, QueryFieldOptions.Filter | QueryFieldOptions.Sort));
            Items.Add(new TemplateField(this, "SYS_DAT<<bg>>", "eur_01<<bg>>.sys_dat", Lang.GetString("Datasukurimo"), QueryFieldType.Text, 100, QueryFieldOptions.Filter | QueryFieldOptions.Sort));
            // OWNER reads column sys_oid, so the field key and the column name differ.
            Items.Add(new TemplateField(this, "OWNER<<bg>>", "eur_01<<bg>>.sys_oid", Lang.GetString("CreatedByUser"), QueryFieldType.Text, 50, QueryFieldOptions.Show | QueryFieldOptions.ReadOnly));
        }
        protected override void DefineQuickSearch()
        {
            // Quick search covers only the identifier field.
            this.QuickSearch.Add(this.Fields["EUR1_ID"]);
        }
        protected override void DefaultSetting(QuerySettingCore setting)
        {
            // The first four columns are flagged full width, and E12V, OWNER and SYS_DAT keep
            // fixed widths of 80, 50 and 90; the column order here differs from the field order
            // above.
            setting.Columns.Add(new ColumnItem(setting, Fields["EUR1_ID"], 120) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["EUR1_NR"], 100) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["E01P1"], 100) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["E03P1"], 100) { IsFullWidthColumn = true });
            setting.Columns.Add(new ColumnItem(setting, Fields["E12V"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["OWNER"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["SYS_DAT"], 90));
            // Rows come highest eur1_id first; the SortItem gets null as its first argument.
            setting.Sort.Add(new SortItem(null, Fields["EUR1_ID"], QuerySortType.Desc));

            // The quick filter is hidden, setting changes autosave, and the query does not run
            // when the list opens.
            setting.IsQuickFilterHidden = true;
            setting.AutoSave = true;
            setting.RunOnload = false;
        }

        public override Type GetOrmType()
        {
            return typeof(eur_01);
        }
        #endregion
    }
    internal class Eur1PPMUiModelListDescriptor : Muitine.Customs.PPMExport.PPMUiModelListDescriptor
    {
        #region constructor
        /// <summary>
        /// Each descriptor instance builds its own QueryEngine around a new Eur1PPMQuery.
        /// </summary>
        public Eur1PPMUiModelListDescriptor()
            : base(new Core.Query.QueryEngine(Core.Application.MuitineApplication.Environment, new Eur1PPMQuery(), false, true))
        { }

        #endregion

        public override void OpenSelectedDocument()
        {
            // Opening with no selected row raises a FendezoException carrying a localized message.
            if (this.GridContents.SelectedRow == null)
                throw new Framework.Core.FendezoException(Lang.GetString("NeraAktyvausIraso"));

            // The grid row's data is read as a DataRow, and its eur1_id value is turned into a
            // string; a DBNull value gives an empty string.
            var obj = this.GridContents.SelectedRow.Data as System.Data.DataRow;
            var Eur1Id = obj["eur1_id"].ToString();
            this.PpmController.OpenDocument(Eur1Id, this.DocumentType);
        }

        #region protected properties
        /// <summary>
        /// This key matches the column read in OpenSelectedDocument and the EUR1_ID field's column.
        /// </summary>
        public override string DataRowKey { get => "eur1_id"; }

        public override BD.MuitineDocumentType DocumentType { get => BD.MuitineDocumentType.Eur; }

        public override Type HeadObjectType { get => typeof(Eur1Document); }
        #endregion
    }
}
