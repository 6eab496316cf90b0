/*
 * Defines a query view over arch_01 records and the settings a user can pick from to view them.
 * DefineSettings registers several system settings, each pairing a localized name, a builder
 * method and a GUID key. Each builder fills the setting's columns with widths, sort order,
 * filters, grouping and load limits. The IM and EK settings start from the shared column set in
 * DefaultSetting and add one filter on D001BD. The goods setting builds its own columns, and the
 * goods group setting trims that list and groups rows by D07BD. FullItems attaches two linked
 * sub-queries joined to each arch_01 row.
 */
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Mdas.Messages;
using System;
using Fendezo.Klevas;

namespace Fendezo.Muitine.Customs.Bdk.Archive
{
	public class BdkArchiveQuery : QueryViewTemplate<arch_01>
	{
		/// <summary>
		/// Starts with an empty delegate, so it can be raised without a null check even when
		/// nothing has subscribed.
		/// </summary>
		public event EventHandler UpdateRowValues = delegate { };

		public BdkArchiveQuery() : base()
		{
		}

		#region SetDefaults

		protected override string SystemPickerGuid => "{FC14DAB3-8E0F-467F-B9B9-7364C4052A4F}";
		protected override string SystemFilterGuid => "{16BA1487-E793-4704-8A34-EDD940A5EF6C}";
		protected override string SystemGuid => "{4DC93AE3-6AAB-4AAE-8816-3FD689CBD34F}";


		/// <summary>
		/// Įsivežimo
		/// </summary>
		protected string IMGuid { get { return "{38905E6B-93B8-4D25-A08B-4F24D8B0138D}"; } }
		/// <summary>
		/// Išvežimo
		/// </summary>
		protected string EKGuid { get { return "{1CAB968F-275E-48AB-82AA-94D4A6CC4A2C}"; } }

		/// <summary>
		/// Prekė
		/// </summary>
		protected string GoodsGuid { get { return "{16EF4EFC-6C89-459B-9250-C1A475E49517}"; } }

		/// <summary>
		/// Prekių grupės
		/// </summary>
		protected string GoodsGroupGuid { get { return "{16EF4EFC-6C89-459B-9250-C1A475E49517}"; } }

		/// <summary>
		/// Mėgstamiausi
		/// </summary>
		protected string FavoritesGuid { get { return "{B566C396-377F-4952-86AB-77B3666BA0AA}"; } }

		/// <summary>
		/// Sets QueryId after base.SetKeyInfo, so "arch_01" replaces any id the base assigned; it
		/// matches the generic type argument and GetOrmType.
		/// </summary>
		protected override void SetKeyInfo()
		{
			base.SetKeyInfo();
			QueryId = "arch_01";
		}


		/// <summary>
		/// UsePrefix and Prefix are set before base.Initialize, so any use of them during base
		/// initialization sees "BD".
		/// </summary>
		public override void Initialize()
		{
			UsePrefix = true;
			Prefix = "BD";

			base.Initialize();
		}

		#region Filter Settings

		/// <summary>
		/// Builds the full default column set and keeps only rows whose D001BD equals "IM".
		/// </summary>
		protected void IMFilterSetting(QuerySettingCore setting)
		{
			DefaultSetting(setting);

			setting.Filters.Add(new FilterExpression(setting, Fields["D001BD"], "=", new FilterValue("IM")));
		}

		/// <summary>
		/// Same as IMFilterSetting but keeps rows whose D001BD equals "EK".
		/// </summary>
		protected void EKFilterSetting(QuerySettingCore setting)
		{
			DefaultSetting(setting);

			setting.Filters.Add(new FilterExpression(setting, Fields["D001BD"], "=", new FilterValue("EK")));
		}
		#endregion

		/// <summary>
		/// Each system setting gets a key, a localized title, a builder delegate and a GUID. Only
		/// the DEFAULT setting is checked with Settings.Contains before it is added; the other five
		/// are added directly.
		/// </summary>
		protected override void DefineSettings()
		{
			try
			{
				QuerySettingCore setting = null;

				// The key here is the literal "DEFAULT", while the later settings use their
				// localized title as the key.
				setting = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("Bendras"), DefaultSetting, SystemGuid);
				if (!Settings.Contains(setting.Key))
					Settings.Add(setting);

				Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("Ivezimo"), Lang.GetString("Ivezimo"), IMFilterSetting, IMGuid));  //{38905E6B-93B8-4D25-A08B-4F24D8B0138D}

				Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("Isvezimo"), Lang.GetString("Isvezimo"), EKFilterSetting, EKGuid));  //{1CAB968F-275E-48AB-82AA-94D4A6CC4A2C}

				Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));

				Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("BdkPrekes"), Lang.GetString("BdkPrekes"), GoodsGroupFilterSetting, GoodsGroupGuid));

				Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Įtraukia į templeito nustatymus visus bendrus nustatymus
		/// </summary>
		/// <param name="setting"></param>
		protected override void DefaultSetting(QuerySettingCore setting)
		{
			// Order of Add calls sets the column order on screen, and the number is the column
			// width passed to ColumnItem.
			setting.Columns.Add(new ColumnItem(setting, Fields["REGNUMBD"], 165));
			setting.Columns.Add(new ColumnItem(setting, Fields["D001BD"], 80));
			setting.Columns.Add(new ColumnItem(setting, Fields["BDDABD"], 90));
			setting.Columns.Add(new ColumnItem(setting, Fields["D011BD"], 50));
			setting.Columns.Add(new ColumnItem(setting, Fields["YPAT_APLBD"], 50));

			setting.Columns.Add(new ColumnItem(setting, Fields["D02RBD"], 110));
			setting.Columns.Add(new ColumnItem(setting, Fields["D02KBD"], 80));
			setting.Columns.Add(new ColumnItem(setting, Fields["D02PFULLBD"], 150));
			setting.Columns.Add(new ColumnItem(setting, Fields["D02AFULLBD"], 150));

			setting.Columns.Add(new ColumnItem(setting, Fields["D032BD"], 50));
			setting.Columns.Add(new ColumnItem(setting, Fields["D05BD"], 50));
			setting.Columns.Add(new ColumnItem(setting, Fields["D06BD"], 60));

			setting.Columns.Add(new ColumnItem(setting, Fields["D08RBD"], 120));
			setting.Columns.Add(new ColumnItem(setting, Fields["D08KBD"], 100));
			setting.Columns.Add(new ColumnItem(setting, Fields["D08PFULLBD"], 150));
			setting.Columns.Add(new ColumnItem(setting, Fields["D08AFULLBD"], 150));

			setting.Columns.Add(new ColumnItem(setting, Fields["D14RBD"], 120));
			setting.Columns.Add(new ColumnItem(setting, Fields["D14KBD"], 100));
			setting.Columns.Add(new ColumnItem(setting, Fields["D14P1BD"], 120));
			setting.Columns.Add(new ColumnItem(setting, Fields["D14A1BD"], 120));
			setting.Columns.Add(new ColumnItem(setting, Fields["D14LBD"], 100));

			setting.Columns.Add(new ColumnItem(setting, Fields["D21TBD"], 120));

			setting.Columns.Add(new ColumnItem(setting, Fields["D50RBD"], 120));
			setting.Columns.Add(new ColumnItem(setting, Fields["D50KBD"], 100));
			setting.Columns.Add(new ColumnItem(setting, Fields["D50PFULLBD"], 150));
			setting.Columns.Add(new ColumnItem(setting, Fields["D50AFULLBD"], 150));

			setting.Columns.Add(new ColumnItem(setting, Fields["D54ATBD"], 120));
			setting.Columns.Add(new ColumnItem(setting, Fields["D54DBD"], 80));

			setting.Columns.Add(new ColumnItem(setting, Fields["L0ANBD"], 200));
			setting.Columns.Add(new ColumnItem(setting, Fields["L0ADBD"], 80));

			setting.Columns.Add(new ColumnItem(setting, Fields["PASTABBD"], 200));
			setting.Columns.Add(new ColumnItem(setting, Fields["BDOWNBD"], 50));

			// Rows sort by BDDABD first, and REGNUMBD orders rows with equal BDDABD values.
			setting.Sort.Add(new SortItem(setting, Fields["BDDABD"], QuerySortType.Asc));
			setting.Sort.Add(new SortItem(setting, Fields["REGNUMBD"], QuerySortType.Asc));

			setting.LoadRecordsType = LoadRecordsType.BachLoad;
		}

		/// <summary>
		/// Builds its own column list rather than calling DefaultSetting. It mixes header fields
		/// with fields ending in BDPR, which are goods-level fields.
		/// </summary>
		private void GoodsFilterSetting(QuerySettingCore setting)
		{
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
			setting.Columns.Add(new ColumnItem(setting, Fields["D35BDPR"], 100));

			setting.Columns.Add(new ColumnItem(setting, Fields["PAKR_VIEBDPR"], 100));
			setting.Columns.Add(new ColumnItem(setting, Fields["ISKR_VIEBDPR"], 100));

			setting.Columns.Add(new ColumnItem(setting, Fields["D02RBD"], 80));
			setting.Columns.Add(new ColumnItem(setting, Fields["D02PFULLBD"], 100));
			setting.Columns.Add(new ColumnItem(setting, Fields["D08RBD"], 80));
			setting.Columns.Add(new ColumnItem(setting, Fields["D08PFULLBD"], 100));

			setting.Columns.Add(new ColumnItem(setting, Fields["D21TBD"], 100));

			setting.Columns.Add(new ColumnItem(setting, Fields["D50RBD"], 100));
			setting.Columns.Add(new ColumnItem(setting, Fields["D50PFULLBD"], 100));

			setting.Columns.Add(new ColumnItem(setting, Fields["BDOWNBD"], 50));

			setting.Sort.Add(new SortItem(setting, Fields["BDDABD"], QuerySortType.Asc));

			// Turns off loading all records and caps the load at 50 rows. GoodsGroupFilterSetting
			// later changes this limit.
			setting.SelectAllRecords = 0;
			setting.Limit = 50;
			setting.LoadRecordsType = LoadRecordsType.BachLoad;
		}

		/// <summary>
		/// Reuses the goods columns and then removes 11 of the 22. The 11 that remain are the
		/// goods-level BDPR fields and BDOWNBD.
		/// </summary>
		private void GoodsGroupFilterSetting(QuerySettingCore setting)
		{
			GoodsFilterSetting(setting);

			// Removes columns by field name, so each string must match a name added in
			// GoodsFilterSetting.
			setting.Columns.Remove("REGNUMBD");
			setting.Columns.Remove("L0ANBD");
			setting.Columns.Remove("D001BD");
			setting.Columns.Remove("BDDABD");
			setting.Columns.Remove("D02RBD");
			setting.Columns.Remove("D02PFULLBD");
			setting.Columns.Remove("D08RBD");
			setting.Columns.Remove("D08PFULLBD");
			setting.Columns.Remove("D21TBD");
			setting.Columns.Remove("D50RBD");
			setting.Columns.Remove("D50PFULLBD");

			// Rows are grouped by D07BD. Six of the removed header fields come back as group
			// header items, so they are shown once per group rather than on every row.
			setting.Groups.Add(new GroupItem(setting, Fields["D07BD"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["REGNUMBD"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["L0ANBD"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D001BD"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["BDDABD"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D02PFULLBD"]));
			setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["D08PFULLBD"]));

			// This sort item is added after the BDDABD sort inherited from GoodsFilterSetting.
			// Rows therefore sort by BDDABD first and by D321BDPR second.
			setting.Sort.Add(new SortItem(setting, Fields["D321BDPR"], QuerySortType.Asc));

			// Overrides the limit of 50 set in GoodsFilterSetting, so this setting loads 10 rows.
			setting.Limit = 10;
			setting.SelectAllRecords = 0;
			setting.LoadRecordsType = LoadRecordsType.BachLoad;
		}

		private void FavoritesFilterSetting(QuerySettingCore setting)
		{
			// Calls base.DefaultSetting, not this class's override. The favorites view therefore
			// gets the base template's columns and not the long column list defined above.
			base.DefaultSetting(setting);
			// Keeps only rows whose ISFAVORITE field equals the integer 1.
			setting.Filters.Add(new FilterExpression(setting, Fields["ISFAVORITE"], "=", new FilterValue(1)));
		}

		#endregion

		protected override void SetOptions()
		{
			base.SetOptions();

			// D07BD is the key used to group rows and to join the PR sub-query, and it is marked
			// System and Disabled. BDK_POZBD is hidden.
			Fields["D07BD"].Options = QueryFieldOptions.System | QueryFieldOptions.Disabled;
			Fields["BDK_POZBD"].Options = QueryFieldOptions.Hidden;
		}

		/// <summary>
		/// Returns the same type used as the generic argument, so the ORM mapping and the template
		/// stay on arch_01.
		/// </summary>
		public override Type GetOrmType()
		{
			return typeof(arch_01);
		}

		protected override void FullItems()
		{
			base.FullItems();

			// Adds the goods sub-query over arch_02 under the key "PR". It is linked to each
			// arch_01 row through equal d07 values.
			Items.Add(new QueryViewTemplate<arch_02>(this, "PR", Lang.GetString("Prekes"), "arch_02<<bg>>.d07 = arch_01<<bc>>.d07"));

			// Adds the "EM" sub-query over tradlog1. It matches clrnnum to the arch_01 nctsrn
			// value, and rows with an empty clrnnum are excluded.
			Items.Add(new MdasQuery(this, "EM", Lang.GetString("EmVartai"), "tradlog1<<bg>>.clrnnum = arch_01<<bc>>.nctsrn AND tradlog1<<bg>>.clrnnum != \"\""));
		}
	}
}
