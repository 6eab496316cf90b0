namespace Fendezo.Muitine.Customs.Smgs {
    using Fendezo.Klevas.Core.Controls;
    using Fendezo.Klevas.Core.Orm;
    using Fendezo.Klevas.Core.Query;
    using System;
    using System.Collections.Generic;
    using System.Data;
    
    
    /// <summary>
    /// Smgsarc1 klases querio template realizacija
    /// </summary>
    public class SmgsQuery : Fendezo.Klevas.Core.Query.QueryViewTemplate<smgsarc1> {
        
        /// <summary>
        /// Smgsarc1 klases querio template konstruktorius
        /// </summary>
        public SmgsQuery() {
        }
        
        /// <summary>
        /// Sistemos panaudojimo vietos identifikatorius <example>System Picker</example>
        /// </summary>
        protected override string SystemPickerGuid {
            get {
                return "{833ABAD5-8BFD-4DDE-A9E8-C7304CDFBE98}";
            }
        }
        
        /// <summary>
        /// Sistemos panaudojimo vietos identifikatorius <example>Filtras</example>
        /// </summary>
        protected override string SystemFilterGuid {
            get {
                return "{10B64D89-3A55-4907-A433-C7224EA9F13B}";
            }
        }
        
        /// <summary>
        /// Sistemos panaudojimo vietos identifikatorius <example>Sąrašas</example>
        /// </summary>
        protected override string SystemGuid {
            get {
                return "{71B90E97-EEBA-46D8-B412-4A659FE0AEDB}";
            }
        }
        
        /// <summary>
        /// Sistemos panaudojimo vietos identifikatorius <example>Pagal prekes</example>
        /// </summary>
        protected string GoodsGuid {
            get {
                return "{FF159662-A362-42FB-8B23-9BC45CB00166}";
            }
        }
        
        /// <summary>
        /// Sistemos panaudojimo vietos identifikatorius <example>Pagal prekes grupuojant pagal dokumentus</example>
        /// </summary>
        protected string GoodsGroupGuid {
            get {
                return "{BC9B4B38-E8F0-4557-9CD1-38581BE8DF7B}";
            }
        }
        
        /// <summary>
        /// Sistemos panaudojimo vietos identifikatorius <example>Pagal megstamus</example>
        /// </summary>
        protected string FavoritesGuid {
            get {
                return "{B5F9CD65-1DF8-4AD9-B5A9-22AC551E7178}";
            }
        }
        
        /// <summary>
        ///  Metodas iškviečia pagrindinis kodo pozicijos nustatymo metodas pirmiausia inicijuoja raktinius laukus ( Query Template <example>Failo arba metodo prafiksas</example>) ir duomenų šaltinio aprašymą
        /// </summary>
        protected override void SetKeyInfo() {
            // QueryId is set before base.SetKeyInfo, so the base key setup reads it for the
            // smgsarc1 source.
            base.QueryId = "smgsarc1";
            base.SetKeyInfo();
        }
        
        /// <summary>
        /// Metodas apibrėžia query (stulpelio <example>Pvz.: inicializuojamas datos stulpelis ir nustatomas jo tipas į datos</example> ) stulpelių numatytąsias reikšmes
        /// </summary>
        protected override void DefaultItems() {
            // The date field's type is changed after the base defaults exist, so the SYS_DATHE
            // item is already in Items when it is cast.
            base.DefaultItems();
            (this.Items["SYS_DATHE"] as TemplateField).Type = QueryFieldType.DateTime;
        }
        
        /// <summary>
        /// Metodas priskiria <example>Pvz.: smgsarc1CustomsDatabase</example> prefikso pagalbinį kintamąjį
        /// </summary>
        public override void Initialize() {
            this.UsePrefix = true;
            this.Prefix = "HE";
            // The prefix is set before base.Initialize runs, so the base setup already sees the HE
            // field suffix used by names such as SYS_DATHE and SMGS_IDHE.
            base.Initialize();
        }
        
        /// <summary>
        /// Metodas apibrėžia sąsajos elementus <example>Pvz.: systema SmgsSearch_2</example>
        /// </summary>
        /// <param name="setting">Template ryšio su sistemos objektu duomenų Object objectType nustatymas</param>
        protected override void DefaultSetting(QuerySettingCore setting) {
            base.DefaultSetting(setting);
            // Newest documents come first, and SMGS_IDHE breaks ties between rows with the same
            // date.
            setting.Sort.Add(new SortItem(null, this.Fields["SYS_DATHE"], QuerySortType.Desc));
            setting.Sort.Add(new SortItem(null, this.Fields["SMGS_IDHE"], QuerySortType.Desc));
            // Records load as a virtual list, and AutoSave is off, so changes to this view are not
            // saved on their own.
            setting.LoadRecordsType = LoadRecordsType.VirtualList;
            setting.AutoSave = false;
            setting.IsQuickFilterHidden = true;
        }
        
        /// <summary>
        ///  Metodas klasės objekto inicializavimo metodas (Shipping Type Basic. Failo kuriame apibrėžiamas laukai Pvz Name1.)
        /// </summary>
        protected override void DefineSettings() {
            try {
                QuerySettingCore basic_Check = null;
                // The default view is added only when its key is not yet in Settings, so a stored
                // copy of the same key is kept.
                basic_Check = QuerySettingCore.CreateSystem(this, "DEFAULT", Fendezo.Klevas.Lang.GetString("PagalDokum"), this.DefaultSetting, this.SystemGuid);
                if ((this.Settings.Contains(basic_Check.Key) == false)) {
                    this.Settings.Add(basic_Check);
                }
                // The other three views are added with no Contains check, so each key must not
                // already be in Settings.
                this.Settings.Add(QuerySettingCore.CreateSystem(this, Fendezo.Klevas.Lang.GetString("PagalPrekes"), Fendezo.Klevas.Lang.GetString("PagalPrekes"), this.GoodsFilterSetting, this.GoodsGuid));
                this.Settings.Add(QuerySettingCore.CreateSystem(this, Fendezo.Klevas.Lang.GetString("SugrupuotaPagalDokumentus"), Fendezo.Klevas.Lang.GetString("SugrupuotaPagalDokumentus"), this.GoodsGroupFilterSetting, this.GoodsGroupGuid));
                this.Settings.Add(QuerySettingCore.CreateSystem(this, Fendezo.Klevas.Lang.GetString("PagalMegstamiausius"), Fendezo.Klevas.Lang.GetString("PagalMegstamiausius"), this.FavoritesFilterSetting, this.FavoritesGuid));
            } catch (System.Exception ex) {
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }
        }
        
        /// <summary>
        /// Metodas apibrėžia MuitineDocument klasės  <example>Pvz.: smgs.doc</example> db lauko priristą query
        /// </summary>
        /// <param name="setting">Template ryšio su sistemos objektu duomenų Object objectType <example>Pvz.: 1002</example> nustatymas</param>
        private void GoodsFilterSetting(QuerySettingCore setting) {
            // The goods view begins from the base default, not from DefaultSetting, so the
            // descending sort and the hidden quick filter of the document view do not apply here.
            base.DefaultSetting(setting);
            // Goods columns go in at positions 16 to 19, so the base column list must already hold
            // at least 16 columns or Insert throws.
            setting.Columns.Insert(16, new ColumnItem(setting, this.Fields["SXXHEPR"], 350));
            setting.Columns.Insert(17, new ColumnItem(setting, this.Fields["S12HEPR"], 80));
            setting.Columns.Insert(18, new ColumnItem(setting, this.Fields["S13HEPR"], 130));
            setting.Columns.Insert(19, new ColumnItem(setting, this.Fields["S32HEPR"], 130));
            // Unlike the document view, this view sorts oldest first.
            setting.Sort.Add(new SortItem(null, this.Fields["SYS_DATHE"], QuerySortType.Asc));
            setting.Sort.Add(new SortItem(null, this.Fields["SMGS_IDHE"], QuerySortType.Asc));
            setting.SelectAllRecords = 0;
            // A limit of 50 rows is loaded as a virtual list.
            setting.Limit = 50;
            setting.LoadRecordsType = Fendezo.Klevas.Core.Query.LoadRecordsType.VirtualList;
        }
        
        /// <summary>
        /// Metodas apibrėžia MuitineDocument klasės  <example>Pvz.: smgs.doc</example> db lauko priristą query pagal prekę grupuojant
        /// </summary>
        /// <param name="setting">Template ryšio su sistemos objektu duomenų Object objectType <example>Pvz.: 1002</example> nustatymas</param>
        private void GoodsGroupFilterSetting(QuerySettingCore setting) {
            // The grouped view starts from the full goods view and then removes the document
            // columns, because they are shown once per group in the header instead.
            this.GoodsFilterSetting(setting);
            setting.Columns.Remove("S01PFULLHE");
            setting.Columns.Remove("S01AFULLHE");
            setting.Columns.Remove("S01NRHE");
            setting.Columns.Remove("S01KHE");
            setting.Columns.Remove("S05PFULLHE");
            setting.Columns.Remove("S05AFULLHE");
            setting.Columns.Remove("S05NRHE");
            setting.Columns.Remove("S05KHE");
            setting.Columns.Remove("SMGS_IDHE");
            setting.Columns.Remove("S01NRHE");
            setting.Columns.Remove("S25NR1HE");
            setting.Columns.Remove("S25NR2HE");
            setting.Columns.Remove("S25NR3HE");
            setting.Columns.Remove("SYS_DATHE");
            // Rows are grouped by document id, and each group header shows the id, the two S01/S05
            // names, S25NR1HE and the date.
            setting.Groups.Add(new GroupItem(setting, this.Fields["SMGS_IDHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, this.Fields["SMGS_IDHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, this.Fields["S01PFULLHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, this.Fields["S05PFULLHE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, this.Fields["S25NR1HE"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, this.Fields["SYS_DATHE"]));
            // Because each group can hold many goods rows, the limit drops to 10.
            setting.Limit = 10;
            setting.SelectAllRecords = 0;
            setting.LoadRecordsType = Fendezo.Klevas.Core.Query.LoadRecordsType.VirtualList;
        }
        
        /// <summary>
        /// Metodas apibrėžia MuitineDocument klasės  <example>Pvz.: smgs.doc</example> db lauko priristą query pagal megstamus
        /// </summary>
        /// <param name="setting">Template ryšio su sistemos objektu duomenų Object objectType <example>Pvz.: 1002</example> nustatymas</param>
        private void FavoritesFilterSetting(QuerySettingCore setting) {
            base.DefaultSetting(setting);
            // The favourites view adds one filter, ISFAVORITE = 1, on top of the base default.
            setting.Filters.Add(new FilterExpression(setting, this.Fields["ISFAVORITE"], "=", new FilterValue(1)));
        }
        
        /// <summary>
        /// Metodas naudojamas jau po template objekto pasirinkimo
        /// </summary>
        protected override void SetOptions() {
            base.SetOptions();
        }
        
        /// <summary>
        ///  Metodas grąžinantis klasę su kuria susijusi šablono klasė <example>Pvz.: MuitineDocument.</example>
        /// </summary>
        public override System.Type GetOrmType() {
            return typeof(smgsarc1);
        }
        
        /// <summary>
        /// Query template surišimas į objektinę struktūrą
        /// </summary>
        protected override void FullItems() {
            base.FullItems();
            // Goods (smgsarc2) are joined to the document by SMGS_ID, so the goods views get one
            // row per goods line.
            this.Items.Add(new QueryViewTemplate<Fendezo.Muitine.Customs.Smgs.smgsarc2>(this, "PR", Fendezo.Klevas.Lang.GetString("Prekes"), "smgsarc2<<bg>>.SMGS_ID = smgsarc1<<bc>>.SMGS_ID"));
        }
    }
}
