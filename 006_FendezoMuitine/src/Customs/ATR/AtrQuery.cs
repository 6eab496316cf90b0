/*
 * Defines the query over atr_arc1 rows for the ATR archive. Initialize sets the "AT" prefix,
 * SetKeyInfo sets the query id, and DefaultItems retypes SYS_DATAT as a datetime. DefineSettings
 * registers three system settings, default, goods and favourites, each tied to a fixed GUID. The
 * goods and favourites builders start from base.DefaultSetting rather than this class's override.
 * FullItems adds a nested atr_arc2 view joined to atr_arc1 on Atr_ID.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Muitine.Customs;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using System.Linq;

namespace Fendezo.Muitine.Customs.ATR
{
    public class AtrQuery : QueryViewTemplate<atr_arc1>
    {
        public AtrQuery()
        {
        }
        /// <summary>
        /// These are fixed identifiers for the system settings. GoodsGuid and FavoritesGuid are
        /// used only in DefineSettings.
        /// </summary>
        protected override string SystemPickerGuid => "{01BBE532-1D7C-4969-8620-36AF8B9A6A3F}";
        protected override string SystemFilterGuid => "{674B9E7A-8FBE-4106-A3C1-CC6C11F128C7}";
        protected override string SystemGuid => "{4411FD04-9383-402F-B12D-2ACFFD54A35D}";
        protected string GoodsGuid => "{985560CA-177F-45A2-896D-95BA9043ECD1}";
        protected string FavoritesGuid => "{9B314F57-2A33-4470-91B3-C4351F9801AC}";

        protected override void SetKeyInfo()
        {
            // The id is assigned before calling the base, so it is already set when
            // base.SetKeyInfo runs.
            QueryId = "atr_arc1";
            base.SetKeyInfo();
        }

        protected override void DefaultItems()
        {
            base.DefaultItems();
            (Items["SYS_DATAT"] as TemplateField).Type = QueryFieldType.DATETIME;
        }

        public override void Initialize()
        {
            // The prefix is set before base.Initialize so the base initialisation runs with it in
            // place.
            UsePrefix = true;
            Prefix = "AT";
            base.Initialize();
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            // The default view sorts oldest first, by SYS_DATAT and then ATR_IDAT. It uses swift
            // loading, does not auto-save, and hides the quick filter.
            setting.Sort.Add(new SortItem(null, Fields["SYS_DATAT"], QuerySortType.Ascending));
            setting.Sort.Add(new SortItem(null, Fields["ATR_IDAT"], QuerySortType.Ascending));
            setting.LoadRecordsType = LoadRecordsType.Swift;
            setting.AutoSave = false;
            setting.IsQuickFilterHidden = true;
        }
        protected override void DefineSettings()
        {
            try
            {
                QuerySettingCore setting = null;
                // The default setting is added only if its key is not already present. The other
                // two are added without that check.
                setting = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("Bendras"), DefaultSetting, SystemGuid);
                if (!Settings.Contains(setting.Key))
                    Settings.Add(setting);
                // The same localised text serves as both the key and the caption of this setting.
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));
                Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));
            }
            catch (Exception ex)
            { throw ex; }
        }

        private void GoodsFilterSetting(QuerySettingCore setting)
        {
            // Calling base.DefaultSetting skips this class's override, so the ascending sort,
            // disabled auto-save and hidden quick filter are not applied here.
            base.DefaultSetting(setting);

            // Inserting at positions 10 to 12 assumes the base defaults already hold at least ten
            // columns.
            setting.Columns.Insert(10, new ColumnItem(setting, Fields["A09NATPR"], 310));
            setting.Columns.Insert(11, new ColumnItem(setting, Fields["A10PATPR"], 100));
            setting.Columns.Insert(12, new ColumnItem(setting, Fields["A11BATPR"], 85));

            // Sorting is newest first, the reverse of the default view.
            setting.Sort.Add(new SortItem(null, Fields["SYS_DATAT"], QuerySortType.Descending));
            setting.Sort.Add(new SortItem(null, Fields["ATR_IDAT"], QuerySortType.Descending));

            setting.SelectAllRecords = 0;
            // Loading is capped at 50 rows.
            setting.Limit = 50;
            setting.LoadRecordsType = LoadRecordsType.Swift;
        }

        private void FavoritesFilterSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            // This keeps only rows whose ISFAVORITE equals 1. Everything else comes from the base
            // defaults.
            setting.Filters.Add(new FilterExpression(setting, Fields["ISFAVORITE"], "=", new FilterValue(1)));

        }

        public override Type GetOrmType()
        {
            return typeof(atr_arc1);
        }

        protected override void FullItems()
        {
            base.FullItems();

            // Adds a nested view with the "PR" prefix whose rows are matched to the parent through
            // Atr_ID.
            Items.Add(new QueryViewTemplate<atr_arc2>(this, "PR", Lang.GetString("Prekes"), "atr_arc2<<bg>>.Atr_ID = atr_arc1<<bc>>.Atr_ID"));
        }
    }

}
