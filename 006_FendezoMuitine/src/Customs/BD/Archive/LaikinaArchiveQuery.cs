/*
 * Defines the archive query with key arch_01, prefix BD and five system settings. The framework
 * calls SetKeyInfo, Initialize and DefineSettings on it. DefineSettings registers each setting
 * with CreateSystem, passing a GUID and a callback that fills a QuerySettingCore with columns,
 * sorting, grouping, filters and limits. Most callbacks here list their columns by hand.
 * GoodsGroupFilterSetting instead starts from GoodsFilterSetting, and TerminGuidFilterSetting
 * starts from the overridden DefaultSetting, so any change to those two starting points carries
 * into the settings built on them.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Query;
using System;

namespace Fendezo.Muitine.Customs.Bd.Archive
{
    public class LaikinaArchiveQuery : BDDocumentAbstractArchiveQuery
    {
        public LaikinaArchiveQuery()
        {

        }

        /// <summary>
        /// GUIDs that identify this query's system picker, filter and settings to the base class;
        /// SystemGuid is the one passed for the DEFAULT setting in DefineSettings.
        /// </summary>
        protected override string SystemPickerGuid { get => "{F815D7C3-4981-4B36-91BF-076360574B1C}"; }

        protected override string SystemFilterGuid { get => "{B174AA9C-CBBF-4660-B42A-32F6DFC218F8}"; }

        protected override string SystemGuid { get => "{A3375107-4B0A-4CBD-A1C0-2AE644EB8D72}"; }

        /// <summary>
        /// Identifier handed to CreateSystem for the goods setting; GoodsGroupGuid, TerminGuid and
        /// FavoritesGuid below play the same role for the other settings registered in
        /// DefineSettings.
        /// </summary>
        protected string GoodsGuid { get => "{451A868D-B8B7-4CF7-9FA5-FC81ECE8E8F7}"; }

        protected string GoodsGroupGuid { get => "{2A3F908E-E583-48B1-B953-C706681D750C}"; }

        protected string TerminGuid { get => "{5E4E5589-1C23-4D76-BD71-0CD9105E4C2B}"; }

        protected string FavoritesGuid { get => "{D462DF78-4096-4E7A-B952-62F90E5F3446}"; }


        /// <summary>
        /// The base runs first, so the QueryId and Caption set here replace whatever it assigned;
        /// the caption is looked up in the language resources under the key BDKLaikinamArchyvas.
        /// </summary>
        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();

            QueryId = "arch_01";
            Caption = Lang.GetString("BDKLaikinamArchyvas");
        }

        public override void Initialize()
        {
            // The prefix values are assigned before base.Initialize is called, so base
            // initialization already sees UsePrefix as true and the prefix as BD.
            UsePrefix = true;
            Prefix = "BD";

            base.Initialize();
        }

        /// <summary>
        /// Shared starting point for the DEFAULT setting and for TerminGuidFilterSetting: it takes
        /// the base layout and drops the D37FULLBD column from it.
        /// </summary>
        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            setting.Columns.Remove("D37FULLBD");
        }

        /// <summary>
        /// Builds the goods setting from an empty column list: twenty columns, each with its own
        /// fixed width, sorted ascending on BDDABD.
        /// </summary>
        private void GoodsFilterSetting(QuerySettingCore setting)
        {
            setting.Columns.Add(new ColumnItem(setting, Fields["REGNUMBD"], 165));
            setting.Columns.Add(new ColumnItem(setting, Fields["L0ANBD"], 150));
            setting.Columns.Add(new ColumnItem(setting, Fields["D001BD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["BDDABD"], 65));
            setting.Columns.Add(new ColumnItem(setting, Fields["L0DDABD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D321BDPR"], 27));
            setting.Columns.Add(new ColumnItem(setting, Fields["D312PFULLBDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D311VSBDPR"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["D311RBDPR"], 30));
            setting.Columns.Add(new ColumnItem(setting, Fields["D311RABDPR"], 70));
            setting.Columns.Add(new ColumnItem(setting, Fields["D33BDPR"], 70));
            setting.Columns.Add(new ColumnItem(setting, Fields["D35BDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D37FULLBD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["D40FULLBDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D02RBD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D02PFULLBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D08RBD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D08PFULLBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D18TBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["BDOWNBD"], 50));

            setting.Sort.Add(new SortItem(setting, Fields["BDDABD"], QuerySortType.Ascending));
            // Limit, SelectAllRecords and the load type are set again in each callback here;
            // GoodsGroupFilterSetting calls this method and then lowers the limit from 50 to 10.
            setting.SelectAllRecords = 0;
            setting.Limit = 50;

            setting.LoadRecordsType = LoadRecordsType.OptimizedWithTransaction;
        }


        /// <summary>
        /// Reuses the goods layout and turns it into a grouped view: of its twenty columns, nine
        /// are removed, leaving eleven, from L0DDABD through BDOWNBD.
        /// </summary>
        private void GoodsGroupFilterSetting(QuerySettingCore setting)
        {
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

            // Rows are grouped by D07BD, which is not among the columns. The six header fields
            // below were all removed as columns above, so they now appear only as group headers,
            // while D02RBD, D08RBD and D18TBD are dropped from this view entirely.
            setting.Groups.Add(new GroupItem(setting, Fields["D07BD"]));

            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["REGNUMBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["L0ANBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D001BD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["BDDABD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D02PFULLBD"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D08PFULLBD"]));

            // The BDDABD sort added by GoodsFilterSetting is still present, so D321BDPR is added
            // after it as a further ascending key.
            setting.Sort.Add(new SortItem(setting, Fields["D321BDPR"], QuerySortType.Ascending));
            setting.Limit = 10;
            setting.SelectAllRecords = 0;

            setting.LoadRecordsType = LoadRecordsType.OptimizedWithTransaction;
        }

        /// <summary>
        /// Starts from the overridden DefaultSetting rather than the base one, so D37FULLBD is
        /// removed there and then added back below with width 50, together with the same twenty
        /// columns that GoodsFilterSetting uses.
        /// </summary>
        private void TerminGuidFilterSetting(QuerySettingCore setting)
        {
            DefaultSetting(setting);

            setting.Columns.Add(new ColumnItem(setting, Fields["REGNUMBD"], 165));
            setting.Columns.Add(new ColumnItem(setting, Fields["L0ANBD"], 150));
            setting.Columns.Add(new ColumnItem(setting, Fields["D001BD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["BDDABD"], 65));
            setting.Columns.Add(new ColumnItem(setting, Fields["L0DDABD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D321BDPR"], 27));
            setting.Columns.Add(new ColumnItem(setting, Fields["D312PFULLBDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D311VSBDPR"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["D311RBDPR"], 30));
            setting.Columns.Add(new ColumnItem(setting, Fields["D311RABDPR"], 70));
            setting.Columns.Add(new ColumnItem(setting, Fields["D33BDPR"], 70));
            setting.Columns.Add(new ColumnItem(setting, Fields["D35BDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D37FULLBD"], 50));
            setting.Columns.Add(new ColumnItem(setting, Fields["D40FULLBDPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D02RBD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D02PFULLBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D08RBD"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["D08PFULLBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["D18TBD"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["BDOWNBD"], 50));

            // Keeps rows whose L0DDABD is greater than or equal to the value that FilterValue
            // derives from the text today;-10.
            setting.Filters.Add(new FilterExpression(setting, Fields["L0DDABD"], ">=", new FilterValue("today;-10")));

            setting.Limit = 50;
            setting.SelectAllRecords = 0;

            setting.LoadRecordsType = LoadRecordsType.OptimizedWithTransaction;
        }


        /// <summary>
        /// Registers the settings in order. The DEFAULT setting is added only if no setting with
        /// its key exists yet. The other four are added without that check, and each uses one
        /// localized string as both key and caption, so their keys depend on the current language.
        /// </summary>
        protected override void DefineSettings()
        {
            try
            {
                QuerySettingCore setting = null;
                setting = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("Bendras"), DefaultSetting, SystemGuid);
                if (!Settings.Contains(setting.Key)) Settings.Add(setting);

                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));

                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("BdkPrekes"), Lang.GetString("BdkPrekes"), GoodsGroupFilterSetting, GoodsGroupGuid));

                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("BesibaigiantisTerminas"), Lang.GetString("BesibaigiantisTerminas"), TerminGuidFilterSetting, TerminGuid));

                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
