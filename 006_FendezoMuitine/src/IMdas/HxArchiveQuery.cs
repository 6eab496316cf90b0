/*
 * Defines the "hxarch1" archive query over hxarch1 records, using the "HX" prefix. It registers
 * system settings: a default layout with an added status column, a goods layout built from the PR
 * sub-query, and a favorites filter. Cell formatting reuses the formatters shared with MdasQuery,
 * fed with the EM sub-query's fields, and adds an error colour for one status value. SetOptions
 * hides technical fields, gives STATUSHX an enumeration picker and descriptions, and groups
 * importer and exporter fields into their own view nodes. FullItems joins the EM sub-query
 * (tradlog1 by LRN) and the PR sub-query (hxarch2 by id), and the settings and formatters refer to
 * their fields.
 */
using Fendezo.Klevas;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.ComboBoxControl;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.IMdas
{
    public class HxArchiveQuery : QueryArchiveTemplate<hxarch1>
    {
        public HxArchiveQuery()
        {
        }

        #region Properties

        protected override string SystemPickerGuid
        {
            get { return "{8D3263B5-CEDC-48C3-B5A8-C72D9F81563E}"; }
        }

        protected override string SystemFilterGuid
        {
            get { return "{03C9CFFC-63B5-4A09-9C58-906288855CC1}"; }
        }

        /// <summary>
        /// Passed as the fixed identifier of the DEFAULT setting in DefineSettings.
        /// </summary>
        protected override string SystemGuid
        {
            get { return "{E44DDDE1-BB76-480C-96F7-B8C0E0CB71B8}"; }
        }

        protected string H6Guid => "{7FCE61F1-5EC0-4D81-A15A-F72B84A2EB04}";

        protected string H7Guid => "{6AB446EE-DA42-4BC3-9113-FE13FA1DB464}";

        /// <summary>
        /// Identifier of the goods setting registered in DefineSettings.
        /// </summary>
        protected string GoodsGuid => "{6A4BDD86-070C-41C3-A8B9-68D1DA7FBC72}";

        protected string GoodsGroupGuid => "{0283B903-A79D-4716-B2F8-1622DEA4D675}";

        /// <summary>
        /// Identifier of the favorites setting registered in DefineSettings.
        /// </summary>
        protected string FavoritesGuid => "{4173E320-8158-4085-A8F1-3ED9153F8271}";

        /// <summary>
        /// Starts with an empty handler, so the event can be raised without a null check.
        /// </summary>
        public event EventHandler UpdateRowValues = (sender, e) => { };

        #endregion Properties

        #region Methods

        protected override void SetKeyInfo()
        {
            base.SetKeyInfo();
            this.QueryId = "hxarch1";
            this.Caption = Lang.GetString("HxArchyvas");
        }

        public override void Initialize()
        {
            // Prefix settings are assigned before base.Initialize so the base initialisation
            // already sees them.
            this.UsePrefix = true;
            this.Prefix = "HX";

            base.Initialize();
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {
            base.DefaultSetting(setting);
            // Places CSTATUSHXEM at index 6, the seventh column, after the columns the base
            // default layout has already added.
            setting.Columns.Insert(6, new ColumnItem(setting, this.Fields["CSTATUSHXEM"], 150));
        }

        protected override void DefineFormatters()
        {
            base.DefineFormatters();

            // The shared MDAS formatters read their state and deadline values from the EM
            // sub-query fields (the HXEM suffix).
            List<FormatExpression> mdasFormatters = MdasQuery.GetQueryFormatters(this, Fields["LRECEIVEHXEM"], Fields["CLASTSTATHXEM"], Fields["LACTIVEHXEM"], Fields["CORIGSTATHXEM"], Fields["DLSTERMHXEM"]);
            CellFormatter.AddRange(mdasFormatters);

            FormatExpression expressionHxError = new FormatExpression(this, Lang.GetString("KlaidaPerziureti"), new CellFormat(null, null, MdasQuery.ErrorColor));
            // Rows whose STATUSHX equals 4 are drawn with MdasQuery.ErrorColor; the two null
            // CellFormat arguments leave those parts of the format unset.
            expressionHxError.Add(new FilterExpression(null, Fields["STATUSHX"], "=", new FilterValue(4)));
            CellFormatter.Add(expressionHxError);
        }

        /// <summary>
        /// The goods layout takes its columns from the PR sub-query, sorts by goods item number
        /// ascending and loads joined records progressively, 50 at a time.
        /// </summary>
        private void GoodsFilterSetting(QuerySettingCore setting)
        {
            setting.Columns.Add(new ColumnItem(setting, Fields["LRNHX"], 150));
            setting.Columns.Add(new ColumnItem(setting, Fields["MRNHX"], 150));
            setting.Columns.Add(new ColumnItem(setting, Fields["GOODSITEMNUMBERHXPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["REFERENCENUMBERUCRHXPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["SUPPLEMENTARYUNITSHXPR"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["GROSSMASSHXPR"], 100));
            setting.Columns.Add(new ColumnItem(setting, Fields["DESCRIPTIONOFGOODSHXPR"], 200));
            setting.Columns.Add(new ColumnItem(setting, Fields["EXPORTER_IDENTIFICATIONNUMBERHXPR"], 80));
            setting.Columns.Add(new ColumnItem(setting, Fields["EXPORTER_NAMEHXPR"], 100));
            setting.Sort.Add(new SortItem(setting, Fields["GOODSITEMNUMBERHXPR"], QuerySortType.Ascending));
            setting.Columns.Add(new ColumnItem(setting, Fields["COMMODITYCODEHXPR"], 150));

            setting.SelectAllRecords = SelectAllRecords.Joined;
            setting.Limit = 50;
            setting.LoadRecordsType = LoadRecordsType.Progressive;
        }

        /// <summary>
        /// Reuses the goods layout, then moves the goods item number out of the columns and into a
        /// group header, groups rows by IDHR, and lowers the page size to 10.
        /// </summary>
        private void GoodsGroupFilterSetting(QuerySettingCore setting)
        {
            GoodsFilterSetting(setting);

            setting.Columns.Remove("GOODSITEMNUMBERHXPR");
            setting.Groups.Add(new GroupItem(setting, Fields["IDHR"]));
            setting.GroupHeaders.Add(new GroupHeaderItem(setting, Fields["GOODSITEMNUMBERHXPR"]));
            setting.Sort.Add(new SortItem(setting, Fields["GOODSITEMNUMBERHXPR"], QuerySortType.Ascending));
            setting.Limit = 10;
            setting.SelectAllRecords = SelectAllRecords.Joined;
            setting.LoadRecordsType = LoadRecordsType.Progressive;
        }

        private void FavoritesFilterSetting(QuerySettingCore setting)
        {
            // Calls the base default rather than this class's DefaultSetting, so the favorites
            // layout has no CSTATUSHXEM column; it then keeps only rows with ISFAVORITE = 1.
            base.DefaultSetting(setting);
            setting.Filters.Add(new FilterExpression(setting, this.Fields["ISFAVORITE"], "=", new FilterValue(1)));
        }

        protected override void DefineSettings()
        {
            try
            {
                QuerySettingCore defaultSetting = null;

                defaultSetting = QuerySettingCore.CreateSystem(this, "DEFAULT", Lang.GetString("Bendras"), DefaultSetting, SystemGuid);
                // DEFAULT is added only when its key is not already present; the goods and
                // favorites settings below are added without that check.
                if (!this.Settings.Contains(defaultSetting.Key)) this.Settings.Add(defaultSetting);


                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalPrekes"), Lang.GetString("PagalPrekes"), GoodsFilterSetting, GoodsGuid));
                this.Settings.Add(QuerySettingCore.CreateSystem(this, Lang.GetString("PagalMegstamiausius"), Lang.GetString("PagalMegstamiausius"), FavoritesFilterSetting, FavoritesGuid));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected override void SetOptions()
        {
            base.SetOptions();

            // STATUSHX values are shown through GetStatusDescription and edited with the combo
            // from GetStatusPicker.
            TemplateField field = Fields["STATUSHX"];
            field.ValueDescriptionGetter = GetStatusDescription;
            field.BindableControlGetter = GetStatusPicker;

            // IDHX stays a label field but is hidden from the view.
            Fields["IDHX"].Options = QueryFieldOptions.Label | QueryFieldOptions.Invisible;
            Fields["REFERENCENUMBERUCRHX"].Options = QueryFieldOptions.Invisible | QueryFieldOptions.Editable;
            Fields["CSTATUSHXEM"].Options = QueryFieldOptions.Invisible | QueryFieldOptions.Editable;

            // Creates an IMPORTER tree node and moves the five importer fields into it in the
            // order 0 to 4; the EXPORTER node below is built the same way.
            View.Add(new QueryViewTreeCollection("IMPORTER", Lang.GetString("Gavejas")));
            Fields["IMPORTER_IDENTIFICATIONNUMBERHX"].Move((QueryViewTreeCollection)View["IMPORTER"], 0);
            Fields["IMPORTER_NAMEHX"].Move((QueryViewTreeCollection)View["IMPORTER"], 1);
            Fields["IMPORTER_STREETANDNUMBERHX"].Move((QueryViewTreeCollection)View["IMPORTER"], 2);
            Fields["IMPORTER_CITYHX"].Move((QueryViewTreeCollection)View["IMPORTER"], 3);
            Fields["IMPORTER_COUNTRYHX"].Move((QueryViewTreeCollection)View["IMPORTER"], 4);

            View.Add(new QueryViewTreeCollection("EXPORTER", Lang.GetString("Siuntejas")));
            Fields["EXPORTER_IDENTIFICATIONNUMBERHX"].Move((QueryViewTreeCollection)View["EXPORTER"], 0);
            Fields["EXPORTER_NAMEHX"].Move((QueryViewTreeCollection)View["EXPORTER"], 1);
            Fields["EXPORTER_STREETANDNUMBERHX"].Move((QueryViewTreeCollection)View["EXPORTER"], 2);
            Fields["EXPORTER_CITYHX"].Move((QueryViewTreeCollection)View["EXPORTER"], 3);
            Fields["EXPORTER_COUNTRYHX"].Move((QueryViewTreeCollection)View["EXPORTER"], 4);

            // Puts the two new nodes and the two sub-query templates at top-level view positions 6
            // to 9, in that order.
            View.Move(6, "IMPORTER");
            View.Move(7, "EXPORTER");
            View.Move(8, "QUERYTEMPLATE_EM");
            View.Move(9, "QUERYTEMPLATE_PR");
        }

        /// <summary>
        /// Builds a new combo picker from the HxDeclarationStatus enumeration each time a cell asks
        /// for an editor.
        /// </summary>
        private IUiBindableControl GetStatusPicker(UiGridCell cell)
        {
            IEnumerable<EnumerationItem> items = HxDeclarationStatusExtension.GetEnumeration();
            EnumComboBoxUiModelPicker descriptor = new EnumComboBoxUiModelPicker(items);
            descriptor.Initialize(UiSystem.Instance.Factory);

            return descriptor.GetControl() as IUiBindableControl;
        }
        private string GetStatusDescription(object item)
        {
            // A null value has no description and shows as an empty string.
            if (item == null) return "";

            HxDeclarationStatus status = HxDeclarationStatus.None;
            try
            {
                // A boxed int is cast directly; any other value goes through Convert.ToInt32, so
                // for example 3L or "3" both become status 3.
                if (item != null && item is Int32)
                    status = (HxDeclarationStatus)(int)item;
                else
                    status = (HxDeclarationStatus)Convert.ToInt32(item);
            }
            catch (Exception)
            {
                // Values that cannot be converted, such as "abc", fall back to
                // HxDeclarationStatus.None and show its description.
                status = HxDeclarationStatus.None;
            }
            return status.GetDescription();
        }

        public override Type GetOrmType()
        {
            return typeof(hxarch1);
        }

        protected override void FullItems()
        {
            base.FullItems();
            // The EM sub-query links tradlog1.clrnnum to this archive's lrn, and PR links hxarch2
            // rows by a shared id; the settings and formatters above look up their HXEM and HXPR
            // fields.
            this.Items.Add(new MdasQuery(this, "EM", Lang.GetString("EmVartai"), "tradlog1<<bg>>.clrnnum = hxarch1<<bc>>.lrn"));
            this.Items.Add(new QueryViewTemplate<hxarch2>(this, "PR", Lang.GetString("Prekes"), "hxarch2<<bg>>.id = hxarch1<<bc>>.id"));
        }

        #endregion Methods
    }
}
