/*
 * Query template over eur_arc1 archive rows that also exposes a goods sub-template on eur_arc2. It
 * defines four system settings, each built by a callback: a per-document default, a goods view, a
 * goods view grouped by document, and a favorites filter. Every setting loads records manually
 * rather than automatically.
 */
namespace Fendezo.Muitine.Customs.Eur1
{
    using Fendezo.Klevas;
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Query;
    using Fendezo.Muitine.Customs.EUR1;
    using System;

    public class Eur1Query : QueryViewTemplate<eur_arc1>
    {
        public Eur1Query()
        {
        }

        /// <summary>
        /// Fixed identifiers for the system picker, filter and default setting; SystemGuid is also
        /// handed to the DEFAULT setting in DefineSettings.
        /// </summary>
        protected override string SystemPickerGuid => "{20C07F37-5246-46EB-9362-B14B53C6F90C}";
        protected override string SystemFilterGuid => "{C27CDBAC-9C23-40DC-89A2-11706F84EE2E}";
        protected override string SystemGuid => "{8D216D61-4CD7-41CD-A661-9B2F7B25F276}";

        /// <summary>
        /// Keys for the three extra system settings created in DefineSettings.
        /// </summary>
        protected string GoodsGuid => "{745C4965-9AA2-449E-852C-B18FD6B719EB}";
        protected string GoodsGroupGuid => "{AEB7D9DA-D1F4-4685-A275-3A2DF6313FB3}";
        protected string FavoritesGuid => "{BB4509B0-4F84-4E7C-A26E-63C0953E675E}";

        /// <summary>
        /// QueryId is assigned before base.SetKeyInfo runs, so the base sees "eur_arc1".
        /// </summary>
        protected override void SetKeyInfo()
        {
            QueryId = "eur_arc1";
            base.SetKeyInfo();
        }

        /// <summary>
        /// SYS_DATHE is retyped as DateTime only after the base has created the default items.
        /// </summary>
        protected override void DefaultItems()
        {
            base.DefaultItems();
            (Items["SYS_DATHE"] as TemplateField).Type = QueryFieldType.DateTime;
        }

        /// <summary>
        /// UsePrefix and Prefix are set before base.Initialize, so they are already in place while
        /// the base initializes.
        /// </summary>
        public override void Initialize()
        {
            UsePrefix = true;
            Prefix = "HE";
            base.Initialize();
        }

        /// <summary>
        /// Sorts ascending by SYS_DATHE and then EUR1_IDHE, loads manually, turns auto-save off and
        /// hides the quick filter.
        /// </summary>
        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);

            setting.Sort.Add(new SortItem(null, Fields["SYS_DATHE"], QuerySortType.Asc));
            setting.Sort.Add(new SortItem(null, Fields["EUR1_IDHE"], QuerySortType.Asc));
            setting.LoadRecordsType = LoadRecordsType.Manual;
            setting.AutoSave = false;
            setting.IsQuickFilterHidden = true;
        }

        /// <summary>
        /// The DEFAULT setting is added only when its key is not already in Settings. The other
        /// three are added without that check.
        /// </summary>
        protected override void DefineSettings()
        {
            try
            {
                var defaultSetting = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("PagalDokum"), DefaultSetting, SystemGuid);
                if (!Settings.Contains(defaultSetting.Key))
                    Settings.Add(defaultSetting);

                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("SugrupuotaPagalDokumentus"), Lang.GetString("SugrupuotaPagalDokumentus"), GoodsGroupFilterSetting, GoodsGroupGuid));
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Calls base.DefaultSetting, not this class's override, so the ascending sort above is not
        /// applied. It inserts goods columns at positions 10, 11 and 12 with widths 310, 100 and
        /// 85, sorts descending by date and id, and sets Limit to 50.
        /// </summary>
        private void GoodsFilterSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            setting.Columns.Insert(10, new ColumnItem(setting, Fields["E08PHEPR"], 310));
            setting.Columns.Insert(11, new ColumnItem(setting, Fields["E09BHEPR"], 100));
            setting.Columns.Insert(12, new ColumnItem(setting, Fields["E10SHEPR"], 85));

            setting.Sort.Add(new SortItem(null, Fields["SYS_DATHE"], QuerySortType.Desc));
            setting.Sort.Add(new SortItem(null, Fields["EUR1_IDHE"], QuerySortType.Desc));

            setting.SelectAllRecords = 0;
            setting.Limit = 50;

            setting.LoadRecordsType = LoadRecordsType.Manual;
        }

        /// <summary>
        /// Starts from the goods setting and removes twelve document-level columns. It then groups
        /// rows by EUR1_IDHE, and four of the removed fields (EUR1_NRHE, E01PFULLHE, E03PFULLHE,
        /// T06TFULLHE) come back as group headers. Limit is lowered from 50 to 10.
        /// </summary>
        private void GoodsGroupFilterSetting(QuerySettingCore setting)
        {
            GoodsFilterSetting(setting);

            setting.Columns.Remove("EUR1_IDHE");
            setting.Columns.Remove("EUR1_NRHE");
            setting.Columns.Remove("E01PFULLHE");
            setting.Columns.Remove("E01AFULLHE");
            setting.Columns.Remove("E01SHE");
            setting.Columns.Remove("E02SHE");
            setting.Columns.Remove("E01KHE");
            setting.Columns.Remove("E03KHE");
            setting.Columns.Remove("E03PFULLHE");
            setting.Columns.Remove("E03AFULLHE");
            setting.Columns.Remove("E03SFULLHE");
            setting.Columns.Remove("T06TFULLHE");

            setting.Groups.Add(new GroupItem(setting, Fields["EUR1_IDHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["EUR1_NRHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["E01PFULLHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["E03PFULLHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["T06TFULLHE"]));

            setting.Limit = 10;
            setting.SelectAllRecords = 0;
            setting.LoadRecordsType = LoadRecordsType.Manual;
        }

        /// <summary>
        /// Also starts from base.DefaultSetting, so it has the base layout plus a filter ISFAVORITE
        /// = 1, and none of this class's sort entries.
        /// </summary>
        private void FavoritesFilterSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            setting.Filters.Add(new FilterExpression(setting, Fields["ISFAVORITE"], "=", new FilterValue(1)));
        }

        protected override void SetOptions()
        {
            base.SetOptions();
        }

        public override Type GetOrmType()
        {
            return typeof(eur_arc1);
        }

        protected override void FullItems()
        {
            base.FullItems();
            // Adds the "PR" sub-template over eur_arc2, linked to the header rows by EUR1_ID
            // equality.
            Items.Add(new QueryViewTemplate<eur_arc2>(this, "PR", Lang.GetString("Prekes"), "eur_arc2<<bg>>.EUR1_ID = eur_arc1<<bc>>.EUR1_ID"));
        }
    }
}
