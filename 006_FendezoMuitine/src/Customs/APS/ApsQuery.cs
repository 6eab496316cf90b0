/*
 * Sets up a query view over paz_arc1 records on top of QueryViewTemplate. It supplies fixed
 * identifiers for the system picker, the filter and the default setting, and sets the query id and
 * the "APS" field prefix. DefineSettings registers a single system setting, keyed by SystemGuid
 * and shaped by DefaultSetting. That setting sorts by SYS_DATAPS and then CDOKIDAPS, loads records
 * on the server, and turns off auto-save and the quick filter.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using System;

namespace Fendezo.Muitine.Customs.APS
{
    public class ApsQuery : QueryViewTemplate<paz_arc1>
    {

        public ApsQuery() : base()
        {
        }

        protected override string SystemPickerGuid
        {
            get { return "{87C66E95-8AAB-42AF-8411-465E20492054}"; }
        }

        protected override string SystemFilterGuid
        {
            get { return "{659ACB1F-16CB-4CBF-A084-4A23202047AB}"; }
        }

        protected override string SystemGuid
        {
            get { return "{C209FBF2-A3CE-4ABB-84E9-64585B7448B3}"; }
        }

        protected string GoodsGuid
        {
            get { return "{09090CFB-2C86-419E-85B0-B40BCED241AB}"; }
        }


        protected string FavoritesGuid
        {
            get { return "{BDC09885-056A-414F-B920-231EA3B8C1A5}"; }
        }

        protected override void SetKeyInfo()
        {
            // QueryId is assigned before the base call, so the base key setup already sees
            // "paz_arc1".
            QueryId = "paz_arc1";
            base.SetKeyInfo();
        }

        protected override void DefaultItems()
        {
            // The base defaults run first so that the SYS_DATAPS item exists before its type is
            // switched to Date.
            base.DefaultItems();

            var systemField = Items["SYS_DATAPS"] as TemplateField;
            systemField.Type = QueryFieldType.Date;

        }

        public override void Initialize()
        {
            // The prefix is set before base.Initialize so that base initialization runs with it.
            UsePrefix = true;
            Prefix = "APS";
            base.Initialize();
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            // These sorts are added after the base defaults, so they follow any sorts the base
            // adds. Rows order by SYS_DATAPS, and rows with equal values order by CDOKIDAPS.
            setting.Sort.Add(new SortItem(null, Fields["SYS_DATAPS"], QuerySortType.Ascending));
            setting.Sort.Add(new SortItem(null, Fields["CDOKIDAPS"], QuerySortType.Ascending));
            setting.LoadRecordsType = LoadRecordsType.Server;
            setting.AutoSave = false;
            setting.IsQuickFilterHidden = true;
        }

        protected override void DefineSettings()
        {
            try
            {
                QuerySettingCore setting = null;
                setting = QuerySettingCore.CreateSystem(this, Klevas.Lang.GetString("DEFAULT"), Klevas.Lang.GetString("PagalDokum"), DefaultSetting, SystemGuid);
                // The key check keeps a repeated DefineSettings call from adding a second setting
                // with the same key.
                if (!Settings.Contains(setting.Key))
                    Settings.Add(setting);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a setting from the base defaults plus a filter that keeps only rows where
        /// ISFAVORITE equals 1.
        /// </summary>
        private void FavoritesFilterSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            setting.Filters.Add(new FilterExpression(setting, Fields["ISFAVORITE"], "=", new FilterValue(1)));
        }

        public override Type GetOrmType()
        {
            return typeof(paz_arc1);
        }
    }
}
