/*
 * Builds the archive query that registers four system settings with fixed GUIDs. SetKeyInfo sets
 * the query id and localized caption, and Initialize applies the "BD" prefix. DefineSettings pairs
 * each setting with a layout callback. The default layout is the base layout minus one column. The
 * goods layout is a flat column list sorted descending and capped at 50 rows. The goods-group
 * layout starts from the goods layout, turns several columns into group headers, groups and
 * filters the rows, and caps at 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Customs.Bd.Archive
{
    /// <summary>
    /// Supplies only overrides: identity, prefix, setting GUIDs and the layouts of the system
    /// settings.
    /// </summary>
    public class CleArchiveQuery: BDDocumentAbstractArchiveQuery
    {
        //------------------------------------------------------------------
        public CleArchiveQuery()
            : base()
        {
        }

        //------------------------------------------------------------------
        protected override string SystemPickerGuid
        {
            get { return "{410224AC-EA09-41C8-936F-9732B64FB06A}"; }
        }

        //------------------------------------------------------------------
        protected override string SystemFilterGuid
        {
            get { return "{70B9097F-7920-4722-BF9B-776597191A46}"; }
        }

        //------------------------------------------------------------------
        protected override string SystemGuid
        {
            // Passed as the GUID of the DEFAULT system setting in DefineSettings.
            get { return "{4E67AA12-A9A3-47CF-8463-4CEA7D591852}"; }
        }

        //------------------------------------------------------------------
        protected string GoodsGuid
        {
            // GoodsGuid, GoodsGroupGuid and FavoritesGuid are not overrides; DefineSettings passes
            // them as the GUIDs of the goods, goods-group and favorites settings.
            get { return "{4FDB1A33-89DA-48EC-BB03-83B84345BAEB}"; }
        }

        //------------------------------------------------------------------
        protected string GoodsGroupGuid
        {
            get { return "{16D75373-CA01-4348-8394-316DA91A73EC}"; }
        }

        //------------------------------------------------------------------
        protected string FavoritesGuid
        {
            get { return "{DCC36227-D51B-4A0B-864F-ABC703FB6C25}"; }
        }

        //------------------------------------------------------------------
        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            // Assigned after base.SetKeyInfo(), so this id replaces any id the base set.
            QueryId = "arch_01";

            Caption = Lang.GetString("CleArchyve");
        }

        //------------------------------------------------------------------
        public override void Initialize()
        {
            // The prefix values are set before base.Initialize(), so they are in place when the
            // base initialization runs.
            UsePrefix = true;
            Prefix = "BD";
            base.Initialize();
        }

        //------------------------------------------------------------------
        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);

            // Drops D37FULLBD from the base default layout; the goods layout below still adds this
            // column.
            setting.Columns.Remove("D37FULLBD");
        }

        //------------------------------------------------------------------
        private void GoodsFilterSetting(QuerySettingCore setting)
        {
            // Builds the goods layout from an empty starting point, adding each field from Fields
            // by key in display order.
            setting.Columns.Add(new ColumnItem(setting, Fields["REGNUMBD"], 165));
            setting.Columns.Add(new ColumnItem(setting, Fields["L0ANBD"], 150));
            setting.Columns.Add(new ColumnItem(setting, Fields["D001BD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["BDDABD"], 65));
            setting.Columns.Add(new ColumnItem(setting, Fields["D321BDPR"], 27));
            setting.Columns.Add(new ColumnItem(setting, Fields["D312PFULLBDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D311VSBDPR"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["D311RBDPR"], 30));
            setting.Columns.Add(new ColumnItem(setting, Fields["D311RABDPR"], 70));
            setting.Columns.Add(new ColumnItem(setting, Fields["D33BDPR"], 70));
            setting.Columns.Add(new ColumnItem(setting, Fields["D332BDPR"], 30));
            setting.Columns.Add(new ColumnItem(setting, Fields["D34ABDPR"], 35));
            setting.Columns.Add(new ColumnItem(setting, Fields["D35BDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D36BDPR"], 30));
            setting.Columns.Add(new ColumnItem(setting, Fields["D37FULLBD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["D372BDPR"], 35));
            setting.Columns.Add(new ColumnItem(setting, Fields["D38BDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D40FULLBDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D41KBDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D41VFULLBDPR"], 40));
            setting.Columns.Add(new ColumnItem(setting, Fields["D42BDPR"], 95));
            setting.Columns.Add(new ColumnItem(setting, Fields["D46BDPR"], 95));
            setting.Columns.Add(new ColumnItem(setting, Fields["D02RBD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D02PFULLBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D08RBD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D08PFULLBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D18TBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D21TBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D48NBD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D48SBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D50RBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D50PFULLBD"], 100));


            // BDOWNBD closes the column list, after the D50 fields.
            setting.Columns.Add(new ColumnItem(setting, Fields["BDOWNBD"], 50));

            // BDDABD descending is the primary order; REGNUMBD descending only breaks ties between
            // rows with equal BDDABD.
            setting.Sort.Add(new SortItem(setting, Fields["BDDABD"], QuerySortType.Descending));
            setting.Sort.Add(new SortItem(setting, Fields["REGNUMBD"], QuerySortType.Descending));

            setting.SelectAllRecords = 0;
            // Limit caps this layout at 50 rows, loaded in the background, with SelectAllRecords
            // off.
            setting.Limit = 50;
            setting.LoadRecordsType = LoadRecordsType.Background;
        }

        //------------------------------------------------------------------
        private void GoodsGroupFilterSetting(QuerySettingCore setting)
        {
            // Reuses the goods layout, so its columns, both sort items and its limit are the
            // starting point; the removals below need those columns to have been added first.
            GoodsFilterSetting(setting);

            // Removal is by the same field key the goods layout used, so a renamed key here would
            // leave that column in place.
            setting.Columns.Remove("REGNUMBD");
            setting.Columns.Remove("L0ANBD");
            setting.Columns.Remove("D001BD");
            setting.Columns.Remove("BDDABD");
            setting.Columns.Remove("D02RBD");
            setting.Columns.Remove("D02PFULLBD");
            setting.Columns.Remove("D08RBD");
            setting.Columns.Remove("D08PFULLBD");
            setting.Columns.Remove("D18TBD");
            setting.Columns.Remove("D21TBD");
            setting.Columns.Remove("D48NBD");
            setting.Columns.Remove("D48SBD");
            setting.Columns.Remove("D50RBD");
            setting.Columns.Remove("D50PFULLBD");
            // Rows are grouped by D07BD, a field that is not among the goods columns.
            setting.Groups.Add(new GroupItem(setting, Fields["D07BD"]));

            // All six header fields were removed as columns above, so their values appear in the
            // group header instead of in each row.
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["REGNUMBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["L0ANBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D001BD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["BDDABD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D02PFULLBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D08PFULLBD"]));

            // Keeps rows whose BDDABD is >= the filter value "today;-60"; the string is handed to
            // FilterValue as is.
            setting.Filters.Add(new FilterExpression(setting, Fields["BDDABD"], ">=", new FilterValue("today;-60")));

            // Added after the two inherited sort items, so D321BDPR only orders rows that tie on
            // both BDDABD and REGNUMBD.
            setting.Sort.Add(new SortItem(setting, Fields["D321BDPR"], QuerySortType.Descending));

            // Replaces the 50-row limit inherited from GoodsFilterSetting; SelectAllRecords and
            // LoadRecordsType are set again to the same values.
            setting.Limit = 10;
            setting.SelectAllRecords = 0;
            setting.LoadRecordsType = LoadRecordsType.Background;
        }


        //------------------------------------------------------------------
        protected override void DefineSettings()
        {
            try
            {
                QuerySettingCore setting = null;
                // pradinis
                //--------------------------------------------------------------
                setting = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("Bendras"), DefaultSetting, SystemGuid);
                // Only the default setting is checked against an existing key before it is added;
                // the other three are added with no Contains check.
                if (!Settings.Contains(setting.Key)) Settings.Add(setting);


                //--------------------------------------------------------------
                Settings.Add(
                    QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));


                //--------------------------------------------------------------
                Settings.Add(
                    QuerySettingCore.CreateSystem(this, Lang.GetString("BdPrekes"), Lang.GetString("BdPrekes"), GoodsGroupFilterSetting, GoodsGroupGuid));


                // As with the two settings above, one localized string is both the first argument
                // and the caption, so that value changes with the language Lang returns.
                Settings.Add(
                    QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
