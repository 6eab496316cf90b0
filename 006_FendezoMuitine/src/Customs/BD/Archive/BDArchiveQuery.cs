/*
 * Builds the named, predefined views of a BD archive query. Each view is a QuerySettingCore that
 * one of the fill methods here shapes with columns, filters, sort order, grouping and load limits.
 * Five of the methods apply DefaultSetting and then add one equality filter. The goods method
 * builds its own column list from scratch, and the goods-group method starts from the goods layout
 * and trims and regroups it. DefineSettings registers every view under its own fixed GUID, and
 * Initialize sets the "BD" prefix before the base class initializes.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Query;
using System;


namespace Fendezo.Muitine.Customs.Bd.Archive
{
    public class BDArchiveQuery : BDDocumentAbstractArchiveQuery
    {
        #region Constructors, properties

        public BDArchiveQuery()
        {
        }

        /// <summary>
        /// The three overrides give the base class its identifiers. The other GUID properties are
        /// used only in DefineSettings, where each one is passed to CreateSystem for exactly one
        /// setting, so every view is created with a distinct fixed identifier.
        /// </summary>
        protected override string SystemPickerGuid { get { return "{5ACDBFEE-F544-4FEF-A146-1BB4FB30CD12}"; } }
        protected override string SystemFilterGuid { get { return "{ECF7B030-22FB-4FE7-9534-556B09E5DAB7}"; } }
        protected override string SystemGuid { get { return "{5A17445C-4275-41BA-B18D-24B63019E0B0}"; } }
        protected string IMGuid { get { return "{87650B6C-738B-478D-B38A-BEA017F0B50F}"; } }
        protected string EKGuid { get { return "{0F6AF0C7-2E43-4656-AE9B-5285A8B300B1}"; } }
        protected string TRGuid { get { return "{12A6D187-F463-4E57-A5ED-6083210E0934}"; } }
        protected string TIRGuid { get { return "{79A17E0F-A371-4140-96E9-5CBC070D3C11}"; } }
        protected string STGuid { get { return "{61CC9C00-1296-424F-9B9E-3E2D92837327}"; } }
        protected string GoodsGuid { get { return "{A51B939C-3A0C-43FD-88B2-A0BB85584864}"; } }
        protected string GoodsGroupGuid { get { return "{02DEA9E6-0BAA-4539-A84B-DA4260675847}"; } }
        protected string FavoritesGuid { get { return "{1B20ACF4-11B7-417B-A989-01EEDCDF54B1}"; } }

        #endregion

        #region public and protected methods

        protected override void SetKeyInfo()
        {
            // The base runs first, so the QueryId and Caption assigned after it replace any values
            // the base set.
            base.SetKeyInfo();
            QueryId = "arch_01";
            Caption = Lang.GetString("BDmArchyvas");
        }

        /// <summary>
        /// Initialize the QueryTemplate - set required properties
        /// </summary>
        public override void Initialize()
        {
            // The prefix flag and value are assigned before base.Initialize, so they are already
            // in place while the base initialization runs.
            UsePrefix = true;
            this.Prefix = "BD";
            base.Initialize();
        }

        /// <summary>
        /// Fills the BD IM filter
        /// </summary>
        protected void IMFilterSetting(QuerySettingCore setting)
		{
            // DefaultSetting runs before the filter is appended, so this view keeps the whole
            // default layout plus one extra condition. For example, only rows whose D001BD equals
            // "IM" remain.
            DefaultSetting(setting);

            setting.Filters.Add(new FilterExpression(setting, this.Fields["D001BD"], "=", new FilterValue("IM")));
        }

        /// <summary>
        /// Fills the BD EK filter
        /// </summary>
        protected void EKFilterSetting(QuerySettingCore setting)
        {
            DefaultSetting(setting);

            setting.Filters.Add(new FilterExpression(setting, this.Fields["D001BD"], "=", new FilterValue("EK")));
            // Column removal is by field name and depends on DefaultSetting having added D50RBD.
            // It is the only one of these filter views that also changes the column list.
            setting.Columns.Remove("D50RBD");
        }

        /// <summary>
        /// Fills the BD TR filter
        /// </summary>
        protected void TRFilterSetting(QuerySettingCore setting)
		{
            DefaultSetting(setting);

            setting.Filters.Add(new FilterExpression(setting, this.Fields["D001BD"], "=", new FilterValue("TR")));
        }

        /// <summary>
        /// Fills the BD TIR filter
        /// </summary>
        protected void TIRFilterSetting(QuerySettingCore setting)
        {
            DefaultSetting(setting);

            // Unlike the IM, EK, TR and ST views, this one filters on D013BD rather than D001BD.
            setting.Filters.Add(new FilterExpression(setting, this.Fields["D013BD"], "=", new FilterValue("TIR")));
        }

        /// <summary>
        /// Fills the BD ST filter
        /// </summary>
        protected void STFilterSetting(QuerySettingCore setting)
        {
            DefaultSetting(setting);

            setting.Filters.Add(new FilterExpression(setting, this.Fields["D001BD"], "=", new FilterValue("ST")));
        }

        /// <summary>
        /// Fills the BD filter by goods
        /// </summary>
        private void GoodsFilterSetting(QuerySettingCore setting)
        {
            // This view does not call DefaultSetting. It lists its own 33 columns explicitly, each
            // with an integer that differs per column, and their order here is the order in which
            // they are added.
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
            setting.Columns.Add(new ColumnItem(setting, Fields["BDOWNBD"], 50));

            // Rows are ordered by BDDABD first, and REGNUMBD only orders rows that share the same
            // BDDABD.
            setting.Sort.Add(new SortItem(setting, Fields["BDDABD"], QuerySortType.Ascending));
            setting.Sort.Add(new SortItem(setting, Fields["REGNUMBD"], QuerySortType.Ascending));

            setting.SelectAllRecords = 0;
            // Caps the view at 50 records and loads them in the SearchOnSelect mode.
            // GoodsGroupFilterSetting later relies on these values being set here.
            setting.Limit = 50;
            setting.LoadRecordsType = LoadRecordsType.SearchOnSelect;
        }

        /// <summary>
        /// Fills the BD filter by goods group
        /// </summary>
        private void GoodsGroupFilterSetting(QuerySettingCore setting)
        {
            // Starts from the full goods layout so that all its columns, sorts and load settings
            // are inherited. The 14 removals below leave 19 of the 33 columns. Removal is by name,
            // so a name missing from GoodsFilterSetting would no longer match.
            GoodsFilterSetting(setting);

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

            // Rows are grouped by D07BD. REGNUMBD, L0ANBD, D001BD, BDDABD, D02PFULLBD and
            // D08PFULLBD were just removed as columns and are now placed in the group headers
            // instead.
            setting.Groups.Add(new GroupItem(setting, Fields["D07BD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["REGNUMBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["L0ANBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D001BD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["BDDABD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D02PFULLBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D08PFULLBD"]));

            // Restricts BDDABD relative to today with an offset of -60, as the query engine reads
            // the "today;-60" value. The GoodsFilterSetting base view has no such date filter.
            setting.Filters.Add(new FilterExpression(setting, Fields["BDDABD"], ">=", new FilterValue("today;-60")));
            // This sort item is appended after the two inherited from GoodsFilterSetting, so it
            // comes third in the sort list after BDDABD and REGNUMBD.
            setting.Sort.Add(new SortItem(setting, Fields["D321BDPR"], QuerySortType.Ascending));

            // Replaces the inherited limit of 50 with 10. The next two assignments repeat the
            // values GoodsFilterSetting already set.
            setting.Limit = 10;
            setting.SelectAllRecords = 0;
            setting.LoadRecordsType = LoadRecordsType.SearchOnSelect;
        }

        /// <summary>
        /// Fills the BD settings
        /// </summary>
        protected override void DefineSettings()
        {
            try
            {
                QuerySettingCore newSetting = null;

                // Only the DEFAULT setting uses a fixed key and is guarded against a duplicate
                // key. The settings after it are added unconditionally, and their key argument is
                // the localized caption, so their keys depend on the text Lang.GetString returns.
                newSetting = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("Bendras"), DefaultSetting, SystemGuid);

                if (!this.Settings.Contains(newSetting.Key))
                    this.Settings.Add(newSetting);

                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("Importas"), Lang.GetString("Importas"), IMFilterSetting, IMGuid));

                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("Eksportas"), Lang.GetString("Eksportas"), EKFilterSetting, EKGuid));

                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("Tranzitas"), Lang.GetString("Tranzitas"), TRFilterSetting, TRGuid));

                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("TIRDokumentas"), Lang.GetString("TIRDokumentas"), TIRFilterSetting, TIRGuid));

                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("T2LDokumentas"), Lang.GetString("T2LDokumentas"), STFilterSetting, STGuid));

                // The goods view and the goods-group view are registered separately, each under
                // its own GUID. The goods-group view is built by calling GoodsFilterSetting rather
                // than by copying this setting.
                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));

                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("BdPrekes"), Lang.GetString("BdPrekes"), GoodsGroupFilterSetting, GoodsGroupGuid));

                // The favorites view is registered last, with FavoritesGuid and the
                // FavoritesFilterSetting fill method.
                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));
            }
            catch (Exception ex)
            {
                // Any exception raised while creating or adding a setting leaves DefineSettings
                // here. Settings added before the failure stay in the collection.
                throw ex;
            }
        }

        #endregion
    }
}
