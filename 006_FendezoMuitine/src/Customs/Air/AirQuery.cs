/*
 * Defines the query view that lists air_arc1 records, with air_arc2 goods records nested under
 * each one and joined on AIR_ID. These members override the base template: SetKeyInfo supplies the
 * query id, Initialize turns on the HE prefix, and DefaultItems and FullItems shape the fields.
 * DefineSettings then registers four system views, each built by a method that fills a
 * QuerySettingCore. Main field keys end in HE, and goods keys end in HEPR, matching the PR prefix
 * given to the nested template.
 */
using AirW = Fendezo.Muitine.Customs.AirWay;

using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;

namespace Fendezo.Muitine.Customs.Air
{
    public class AirQuery : QueryViewTemplate<AirW.air_arc1>
    {
        #region Constructors
        public AirQuery()
            : base()
        {
        }

        #endregion

        #region Properties

        protected override string SystemPickerGuid => "{833ABAD5-8BFD-4DDE-A9E8-C7304CDFBE98}";
        protected override string SystemFilterGuid => "{10B64D89-3A55-4907-A433-C7224EA9F13B}";

        protected override string SystemGuid => "{71B90E97-EEBA-46D8-B412-4A659FE0AEDB}";
        /// <summary>
        /// These fixed ids go to CreateSystem in DefineSettings for the goods, grouped and
        /// favorites views, as SystemGuid does for DEFAULT.
        /// </summary>
        protected string GoodsGuid => "{341534A5-4FF1-47E1-BA7B-6AE3C37E95B7}";
        protected string GoodsGroupGuid => "{0FD8D4D8-BC22-4988-BC73-7456D79F484E}";
        protected string FavoritesGuid => "{8D08B512-941A-4170-9606-F8179C3D681C}";

        #endregion

        #region Override Methods

        protected override void SetKeyInfo()
        {
            // QueryId is set before base.SetKeyInfo so the base code already sees it.
            QueryId = "air_arc1";

            base.SetKeyInfo();
        }

        protected override void DefaultItems()
        {
            // After the base builds Items, SYS_DATHE is given the DateTime type.
            base.DefaultItems();
            (Items["SYS_DATHE"] as TemplateField).Type = QueryFieldType.DateTime;
        }

        #endregion

        #region Override Abstract Methods

        public override void Initialize()
        {
            UsePrefix = true;
            // This is set before base.Initialize runs.
            Prefix = "HE";
            base.Initialize();
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);

            // The default view sorts oldest first by SYS_DATHE, then by AIR_IDHE for records
            // sharing a date. Rows load as a tree, auto-save is off and the quick filter is
            // hidden.
            setting.Sort.Add(new SortItem(null, Fields["SYS_DATHE"], QuerySortType.Ascending));
            setting.Sort.Add(new SortItem(null, Fields["AIR_IDHE"], QuerySortType.Ascending));

            setting.LoadRecordsType = LoadRecordsType.RemotelyLoadRecordsAsTree;
            setting.AutoSave = false;
            setting.IsQuickFilterHidden = true;
        }

        protected override void DefineSettings()
        {
            try
            {
                QuerySettingCore MainSetting = null;
                MainSetting = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("PagalDokum"), DefaultSetting, SystemGuid);
                // DEFAULT is added only if its key is not already present. The three views after
                // it are added without that check, each keyed by its localized caption.
                if (!Settings.Contains(MainSetting.Key))
                    Settings.Add(MainSetting);

                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("SugrupuotaPagalDokumentus"), Lang.GetString("SugrupuotaPagalDokumentus"), GoodsGroupFilterSetting, GoodsGroupGuid));
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
        }

        private void GoodsFilterSetting(QuerySettingCore setting)
        {
            // This calls the base DefaultSetting, not the override above, so the ascending sorts
            // there are not added. Only the descending sorts below apply, newest first.
            base.DefaultSetting(setting);

            // The columns are inserted at 15 through 23 in turn, so the nine goods columns stay in
            // this order, right after the first fifteen base columns.
            setting.Columns.Insert(15, new ColumnItem(setting, Fields["VT_NRHEPR"], 35));
            setting.Columns.Insert(16, new ColumnItem(setting, Fields["BSVORISHEPR"], 80));
            setting.Columns.Insert(17, new ColumnItem(setting, Fields["MTVNTHEPR"], 20));
            setting.Columns.Insert(18, new ColumnItem(setting, Fields["MTIPASHEPR"], 20));
            setting.Columns.Insert(19, new ColumnItem(setting, Fields["PR_NRHEPR"], 20));
            setting.Columns.Insert(20, new ColumnItem(setting, Fields["MSVORISHEPR"], 70));
            setting.Columns.Insert(21, new ColumnItem(setting, Fields["TARIFASHEPR"], 50));
            setting.Columns.Insert(22, new ColumnItem(setting, Fields["VISOHEPR"], 80));
            setting.Columns.Insert(23, new ColumnItem(setting, Fields["PRAPRASHEPR"], 180));

            setting.Sort.Add(new SortItem(null, Fields["SYS_DATHE"], QuerySortType.Descending));
            setting.Sort.Add(new SortItem(null, Fields["AIR_IDHE"], QuerySortType.Descending));

            setting.SelectAllRecords = 0;
            // The limit here is 50, against 10 in the grouped view.
            setting.Limit = 50;
            setting.LoadRecordsType = LoadRecordsType.RemotelyLoadRecordsAsTree;
        }

        private void GoodsGroupFilterSetting(QuerySettingCore setting)
        {
            // There is no base call here, so the nine goods columns are appended to whatever the
            // setting already holds. Records are grouped by AIR_IDHE, with AIR_NRHE and four
            // FULLHE fields as group headers.
            setting.Columns.Add(new ColumnItem(setting, Fields["VT_NRHEPR"], 35));
            setting.Columns.Add(new ColumnItem(setting, Fields["BSVORISHEPR"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["MTVNTHEPR"], 20));
            setting.Columns.Add(new ColumnItem(setting, Fields["MTIPASHEPR"], 20));
            setting.Columns.Add(new ColumnItem(setting, Fields["PR_NRHEPR"], 20));
            setting.Columns.Add(new ColumnItem(setting, Fields["MSVORISHEPR"], 70));
            setting.Columns.Add(new ColumnItem(setting, Fields["TARIFASHEPR"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["VISOHEPR"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["PRAPRASHEPR"], 180));

            setting.Groups.Add(new GroupItem(setting, Fields["AIR_IDHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["AIR_NRHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["AWIFULLHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["SNTPAVFULLHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["GAVPAVFULLHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["VEZPAVFULLHE"]));

            setting.Limit = 10;

            setting.SelectAllRecords = 0;
            setting.LoadRecordsType = LoadRecordsType.RemotelyLoadRecordsAsTree;
        }

        private void FavoritesFilterSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);

            // This view keeps the base default setup and adds a filter for rows whose ISFAVORITE
            // equals 1.
            setting.Filters.Add(new FilterExpression(setting, Fields["ISFAVORITE"], "=", new FilterValue(1)));
        }

        protected override void SetOptions()
        {
            base.SetOptions();

            // AIR_NRHE's options are set to the raw value 3 after the base options are applied.
            Fields["AIR_NRHE"].Options = (QueryFieldOptions)3;
        }

        public override System.Type GetOrmType()
        {
            return typeof(AirW.air_arc1);
        }

        protected override void FullItems()
        {
            base.FullItems();

            // Nests the air_arc2 template with prefix PR and caption Goods. The join string
            // matches AIR_ID in both tables, with the <<bg>> and <<bc>> markers left as written.
            Items.Add(new QueryViewTemplate<AirW.air_arc2>(this, "PR", "Goods", "air_arc2<<bg>>.AIR_ID = air_arc1<<bc>>.AIR_ID"));
        }

        #endregion
    }
}
