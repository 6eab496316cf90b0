#if CMRMOD
using Fendezo.Customs.Managers.Cmr;
using Fendezo.Customs.Managers.Document;
#endif
using Fendezo.Klevas;
using System;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.Cmr
{
	public class CmrQuery : QueryViewTemplate<cmr_arc1>
	{
		public CmrQuery() : base()
		{
			return;
		}

		protected override string SystemPickerGuid { get => "{FC9E5023-7AA5-413D-9678-551AD6078564}"; }
		protected override string SystemFilterGuid => "{2E954237-BD58-4497-8C0B-3BF4D56D702A}";
		protected override string SystemGuid => "{ADCC6A49-00D6-4B93-92DF-26086DBEBAF8}";
		protected string FavoritesGuid { get => "{91F38421-6361-4CC2-843E-0EBC1DF2280F}"; }
		protected string GoodsGuid => "{503FCA7A-AB9D-48A2-9771-08DC45682E1E}";

		protected override void SetKeyInfo()
		{
			QueryId = "cmr_arc1";

			base.SetKeyInfo();
		}

		protected override void DefaultItems()
		{
			base.DefaultItems();

			(Items["DATACM"] as TemplateField).Type = QueryFieldType.Date;
		}
		public override void Initialize()
		{
			UsePrefix = true;
			Prefix = "CM";

			base.Initialize();
		}

		protected override void DefaultSetting(QuerySettingCore setting)
		{
			base.DefaultSetting(setting);

			setting.Sort.Add(new SortItem((QuerySettingCore)null, Fields["DATACM"], QuerySortType.Descending));
			setting.Sort.Add(new SortItem((QuerySettingCore)null, Fields["SPEC_KODASCM"], QuerySortType.Descending));
			setting.LoadRecordsType = LoadRecordsType.Asynchronously;
			setting.AutoSave = false;

			setting.IsQuickFilterHidden = true;
		}

		protected override void DefineSettings()
		{
			base.DefineSettings();

			Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));
			Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));
		}

		private void FavoritesFilterSetting(QuerySettingCore setting)
		{
			base.DefaultSetting(setting);

			setting.Filters.Add(new FilterExpression(setting, Fields["ISFAVORITE"], "=", new FilterValue(1)));
		}

		private void GoodsFilterSetting(QuerySettingCore setting)
		{
			base.DefaultSetting(setting);

			setting.Columns.Insert(12, new ColumnItem(setting, Fields["C06KCMPR"], 100));
			setting.Columns.Insert(13, new ColumnItem(setting, Fields["C10SCMPR"], 200));
			setting.Columns.Insert(14, new ColumnItem(setting, Fields["C11BRCMPR"], 100));
			setting.Columns.Insert(15, new ColumnItem(setting, Fields["C12TCMPR"], 100));
			setting.Columns.Insert(16, new ColumnItem(setting, Fields["SEQNUMBERCMPR"], 100));
			setting.Sort.Add(new SortItem((QuerySettingCore)null, Fields["SPEC_KODASCM"], QuerySortType.Descending));
			setting.Sort.Add(new SortItem((QuerySettingCore)null, Fields["SEQNUMBERCMPR"], QuerySortType.Descending));
			
			setting.SelectAllRecords = 0;
			setting.Limit = 50;
			setting.LoadRecordsType = LoadRecordsType.Asynchronously;
		}
		protected override void SetOptions()
		{
			base.SetOptions();
		}

		public override Type GetOrmType()
		{
			return typeof(cmr_arc1);
		}

		protected override void FullItems()
		{
			base.FullItems();

			Items.Add(new QueryViewTemplate<cmr_arc2>(this, "PR", Lang.GetString("Prekes"), @"cmr_arc2<<bg>>.SPEC_KODAS = cmr_arc1<<bc>>.SPEC_KODAS"));
		}
	}
}
