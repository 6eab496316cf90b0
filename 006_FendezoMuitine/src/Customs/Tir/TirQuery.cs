/*
 * Defines the archive query over tir_arc1. It sets the field prefix, the date field type, the
 * field options and a join to the goods table. It registers four system settings: by document, by
 * goods, goods grouped per document, and favourites. Each setting builder fills a
 * QuerySettingCore, and the goods builders start from the default layout before changing it.
 */
using System;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Customs.Tir
{
    using Lang = Fendezo.Klevas.Lang;

    public class TirQuery : QueryViewTemplate<tir_arc1>
    {
        public TirQuery()
        {
        }

		/// <summary>
		/// Fixed identifiers for the system settings; GoodsGuid, GoodsGroupGuid and FavoritesGuid
		/// below are passed to CreateSystem in DefineSettings.
		/// </summary>
		protected override string SystemPickerGuid => "{833ABAD5-8BFD-4DDE-A9E8-C7304CDFBE98}";
		protected override string SystemFilterGuid => "{10B64D89-3A55-4907-A433-C7224EA9F13B}";
		protected override string SystemGuid => "{71B90E97-EEBA-46D8-B412-4A659FE0AEDB}";
        protected string GoodsGuid => "{FF64621A-BA58-4EFD-A792-03B685494B97}";
        protected string GoodsGroupGuid => "{6E3F7566-64B4-45AC-81AD-1AB8F55A94F8}";
        protected string FavoritesGuid => "{7B808A8F-483E-459D-A036-6D3742085F84}";
        protected override void SetKeyInfo()
        {
			QueryId = "tir_arc1";
			base.SetKeyInfo();
		}

        protected override void DefaultItems()
		{
			base.DefaultItems();
			( Items["SYS_DATHE"] as TemplateField ).Type = QueryFieldType.Date;
		}

        public override void Initialize()
        {
			// The prefix options are set before base.Initialize runs.
			UsePrefix = true;
			Prefix = "HE";
			base.Initialize();
        }
		
		protected override void DefaultSetting(QuerySettingCore setting)
		{
            base.DefaultSetting(setting);
			// Newest date comes first, and TIR_IDHE descending breaks ties between records on the
			// same date.
			setting.Sort.Add(new SortItem(null, Fields["SYS_DATHE"], QuerySortType.Descending));
			setting.Sort.Add(new SortItem(null, Fields["TIR_IDHE"], QuerySortType.Descending));
            setting.LoadRecordsType = LoadRecordsType.DemandFull;
            setting.AutoSave = false;
            setting.IsQuickFilterHidden = true;
		}

        protected override void DefineSettings()
        {
			try
			{
				QuerySettingCore setting = null;
				setting = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("PagalDokum"), DefaultSetting, SystemGuid);
				
				// Only the default setting is checked for an existing key; the three settings
				// below are added without a check.
				if(!Settings.Contains(setting.Key))
					Settings.Add(setting);

				Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));
				Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("SugrupuotaPagalDokumentus"), Lang.GetString("SugrupuotaPagalDokumentus"), GoodsGroupFilterSetting, GoodsGroupGuid));
				Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));

			}catch(Exception ex)
			{
				throw ex;
			}
        }

		private void GoodsFilterSetting(QuerySettingCore setting)
		{
			base.DefaultSetting(setting);
			// The three goods columns are inserted at positions 11 to 13 of the default column
			// list, and T16HEPR is appended at the end. The widths are 100, 300, 100 and 115.
			setting.Columns.Insert(11, new ColumnItem(setting, Fields["T09HEPR"], 100));
			setting.Columns.Insert(12, new ColumnItem(setting, Fields["T10HEPR"], 300));
			setting.Columns.Insert(13, new ColumnItem(setting, Fields["T11HEPR"], 100));
			setting.Columns.Add(new ColumnItem(setting, Fields["T16HEPR"], 115));
			setting.SelectAllRecords = 0;
			setting.Limit = 50;
			setting.LoadRecordsType = LoadRecordsType.DemandFull;
		}

		private void GoodsGroupFilterSetting(QuerySettingCore setting)
		{
			// This starts from the goods layout and removes the document-level columns. It then
			// groups by TIR_IDHE, so goods rows are gathered under their document, and shows the
			// document fields in the group headers instead.
			GoodsFilterSetting(setting);
			setting.Columns.Remove("TIR_NRHE");
			setting.Columns.Remove("T02MFULLHE");
			setting.Columns.Remove("T07FULLHE");
			setting.Columns.Remove("T04SHE");
			setting.Columns.Remove("T04AFULLHE");
			setting.Columns.Remove("T04PFULLHE");
			setting.Columns.Remove("TIR_IDHE");
			setting.Columns.Remove("SYS_DATHE");
			setting.Groups.Add(new GroupItem(setting, Fields["TIR_IDHE"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["TIR_NRHE"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["T04PFULLHE"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["T02MFULLHE"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["T07TFULLHE"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["SYS_DATHE"]));
			// The limit here is 10, lower than the 50 set by GoodsFilterSetting, which this call
			// overrides.
			setting.Limit = 10;
			setting.SelectAllRecords = 0;
			setting.LoadRecordsType = LoadRecordsType.DemandFull;
		}

		private void FavoritesFilterSetting(QuerySettingCore setting)
		{
			base.DefaultSetting(setting);
			// This keeps the default layout and shows only rows whose ISFAVORITE equals 1.
			setting.Filters.Add(new FilterExpression(setting, Fields["ISFAVORITE"], "=", new FilterValue(1)));
		}

		protected override void SetOptions()
        {
			base.SetOptions();
			// This assignment replaces whatever options base.SetOptions gave TIR_NRHE with these
			// two flags.
			Fields["TIR_NRHE"].Options = QueryFieldOptions.BandField | QueryFieldOptions.NavigationField;
		}

		public override Type GetOrmType()
		{
			return typeof(tir_arc1);
		}

		protected override void FullItems()
		{
			base.FullItems();
			// The goods table is joined as a sub-template with prefix PR, and its rows are matched
			// to the archive rows by TIR_ID.
			Items.Add(new QueryViewTemplate<tir_arc2>(this,"PR", Lang.GetString("Prekes"),"tir_arc2<<bg>>.TIR_ID = tir_arc1<<bc>>.TIR_ID"));
		}
	}
}
