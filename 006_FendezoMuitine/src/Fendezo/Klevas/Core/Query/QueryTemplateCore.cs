using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// What a list query reads: the fields (Items, with joined templates), the FROM part, the
    /// key field and the settings (columns, sorts, filters) the list offers. A joined template
    /// is written with a prefix and a join expression, in which &lt;&lt;bg&gt;&gt; stands for its
    /// own prefix and &lt;&lt;bc&gt;&gt; for its parent's.
    /// </summary>
    public abstract class QueryTemplateCore : ITemplateItem
    {
        private string prefix = "";
        private bool isInitialized;
        private ApplicationEnvironmentCore environment;
        private RecordStatusManager statusManager;

        protected QueryTemplateCore()
        {
        }

        protected QueryTemplateCore(QueryTemplateCore parent, string prefix, string caption, string joinExpression)
            : this(parent, prefix, caption, joinExpression, QueryJoinType.Left)
        {
        }

        protected QueryTemplateCore(QueryTemplateCore parent, string prefix, string caption, string joinExpression, QueryJoinType joinType)
        {
            Parent = parent;
            this.prefix = prefix ?? "";
            Caption = caption;
            JoinExpression = joinExpression;
            JoinType = joinType;
        }

        #region Structure

        public QueryTemplateCore Parent { get; }

        /// <summary>
        /// The placeholder for the template's prefix in keys and expressions.
        /// </summary>
        public string Bg => TemplateField.BgPlaceholder;

        /// <summary>
        /// A joined template's prefix follows its parent's: "PR" under "CM" is "CMPR".
        /// </summary>
        public string Prefix
        {
            get => (Parent?.Prefix ?? "") + prefix;
            set => prefix = value ?? "";
        }

        public string Caption { get; set; }

        public string JoinExpression { get; }

        public QueryJoinType JoinType { get; }

        public ApplicationEnvironmentCore EnvironmentCore
        {
            get => environment ?? Parent?.EnvironmentCore ?? FendezoApplication.EnvironmentCore;
            set => environment = value;
        }

        public string QueryId { get; set; } = "";

        public KeyObject KeyField { get; set; }

        public TemplateField SearchKeyField { get; set; }

        public string FromExpression { get; set; } = "";

        public string GroupExpression { get; set; } = "";

        public TemplateItemsCollection Items { get; } = new TemplateItemsCollection();

        /// <summary>
        /// The fields of this template and of its joined templates.
        /// </summary>
        public TemplateFieldsCollection Fields { get; } = new TemplateFieldsCollection();

        IEnumerable<TemplateField> ITemplateItem.Fields => Fields;

        public QuerySettingsCollection Settings { get; } = new QuerySettingsCollection();

        /// <summary>
        /// Conditions every query of the template has.
        /// </summary>
        public TemplateFilterCollection Filters { get; } = new TemplateFilterCollection();

        /// <summary>
        /// The conditions a list of the template starts with.
        /// </summary>
        public virtual TemplateFilterCollection GetDefaultFilters() => Filters;

        public List<TemplateField> QuickSearch { get; } = new List<TemplateField>();

        /// <summary>
        /// The field tree the lists offer to choose columns from: every field, in groups the
        /// template may make (SetOptions).
        /// </summary>
        public QueryViewTreeCollection View { get; } = new QueryViewTreeCollection("", "");

        public List<FormatExpression> CellFormatter { get; } = new List<FormatExpression>();

        public IEnumerable<QueryTemplateCore> JoinedTemplates => Items.OfType<QueryTemplateCore>();

        public bool CanSave { get; set; } = true;

        public virtual string Title => Caption ?? "";

        protected virtual string SystemPickerGuid => "";

        protected virtual string SystemFilterGuid => "";

        /// <summary>
        /// The default setting is the template's filter setting (under SystemFilterGuid) rather
        /// than its plain one.
        /// </summary>
        public bool UseDefaultFilter { get; set; }

        protected virtual string SystemGuid => "";

        public virtual QueryExecuteType ExecuteType => QueryExecuteType.Query;

        public virtual bool IsReportTemplate => false;

        public virtual bool IsQuickSearchBySetting => false;

        public virtual Type GetOrmType() => null;

        /// <summary>
        /// The columns of the template's default setting.
        /// </summary>
        public IEnumerable<ColumnItem> DefaultColumns
        {
            get
            {
                var setting = new QuerySetting(this, Title, Title, DefaultSetting, true);
                setting.Build();
                return setting.Columns;
            }
        }

        #endregion

        #region Building

        void FillFields()
        {
            Fields.Clear();
            foreach (var item in Items)
            {
                if (item is TemplateField field)
                {
                    if (field.Template == null) field.Template = this;
                    Fields.Add(field);
                }
                else if (item is QueryTemplateCore child)
                    Fields.AddRange(child.Fields);
            }
        }

        /// <summary>
        /// Builds the template once: key, fields, joined templates, options, quick search,
        /// formatters and settings, in that order.
        /// </summary>
        public virtual void Initialize()
        {
            if (isInitialized) return;
            isInitialized = true;

            SetKeyInfo();
            Items.Clear();
            DefaultItems();
            // FullItems reads the fields that DefaultItems made.
            FillFields();
            FullItems();

            foreach (var child in JoinedTemplates)
                child.Initialize();

            FillFields();

            if (IsRecordStatusHolder)
            {
                if (!Fields.Contains(FavoritesKey))
                    Fields.Add(new TemplateField(this, FavoritesKey, FavoritesExpression, FavoritesKey, QueryFieldType.Int, 20, QueryFieldOptions.IsReadOnly));
                if (!Fields.Contains(ReadedKey))
                    Fields.Add(new TemplateField(this, ReadedKey, ReadedExpression, ReadedKey, QueryFieldType.Int, 20, QueryFieldOptions.IsReadOnly));
            }

            View.Clear();
            foreach (var item in Items)
            {
                if (item is TemplateField field)
                    View.Add(field);
                else if (item is QueryTemplateCore child)
                {
                    var group = new QueryViewTreeCollection("QUERYTEMPLATE_" + child.prefix, child.Caption);
                    foreach (var childItem in child.View)
                        group.Add(childItem);
                    View.Add(group);
                }
            }
            foreach (var field in Fields.Where(item => item.Template == this && !View.Contains(item)))
                View.Add(field);

            // A joined template gives its parent fields only; options, filters and settings are
            // the parent's, which names the joined fields with their prefix.
            if (Parent != null) return;

            SetOptions();
            DefineQuickSearch();
            DefineFormatters();
            DefineQuickFilters();
            DefineEmptyFilters();
            InitializeSavedSettings();
            Settings.Clear();
            DefineSettings();
            foreach (var setting in Settings)
                setting.Build();
        }

        protected virtual void SetKeyInfo()
        {
        }

        protected virtual void DefaultItems()
        {
        }

        protected virtual void FullItems()
        {
        }

        protected virtual void SetOptions()
        {
        }

        protected virtual void DefineQuickSearch()
        {
        }

        protected virtual void DefineFormatters()
        {
        }

        protected virtual void DefineQuickFilters()
        {
        }

        protected virtual void DefineEmptyFilters()
        {
        }

        protected virtual void InitializeSavedSettings()
        {
        }

        protected virtual void DefaultSetting(QuerySettingCore setting)
        {
        }

        /// <summary>
        /// The template's default setting (under SystemGuid) and, when the template has one, its
        /// picker setting (under SystemPickerGuid).
        /// </summary>
        protected virtual void DefineSettings()
        {
            var main = QuerySettingCore.CreateSystem(this, Title, Title, DefaultSetting, SystemGuid);
            main.IsDefault = true;
            Settings.Add(main);
            if (!string.IsNullOrEmpty(SystemPickerGuid) && !Settings.Contains(QuerySettingCore.ConvertGuid(SystemPickerGuid)))
                Settings.Add(QuerySettingCore.CreateSystem(this, Title, Title, DefaultSetting, SystemPickerGuid));
        }

        public QuerySettingCore GetDefaultSetting() =>
            Settings[QuerySettingCore.ConvertGuid(SystemGuid)] ?? Settings.FirstOrDefault(item => item.IsDefault) ?? Settings.FirstOrDefault();

        public QuerySettingCore GetPickerSetting() =>
            (string.IsNullOrEmpty(SystemPickerGuid) ? null : Settings[QuerySettingCore.ConvertGuid(SystemPickerGuid)]) ?? GetDefaultSetting();

        #endregion

        #region Record status (favourites, read marks)

        public string FavoritesKey => "ISFAVORITE";

        public string ReadedKey => "ISREADED";

        public virtual bool IsRecordStatusHolder => Parent == null && KeyField != null && GetOrmType() != null;

        public virtual RecordStatusManager GetStatusManager() => null;

        public RecordStatusManager StatusManager => statusManager ?? (statusManager = GetStatusManager());

        public virtual string FovoriteMarkFieldName => "";

        public virtual string FovoriteStringFieldName => "";

        public virtual string ReadedMarkFieldName => "";

        public virtual string ReadedStringFieldName => "";

        public virtual string FavoritesExpression => "0";

        public virtual string ReadedExpression => "0";

        public virtual string FovoritesStringExpression => "";

        public virtual string ReadedStringExpression => "";

        public virtual FavoritesDescriptor Favorites => null;

        /// <summary>
        /// The result row the list has selected; the list sets it.
        /// </summary>
        public DataRow CurrentRow { get; set; }

        public DataRow GetCurrentRow() => CurrentRow;

        public RecordStatusFlags RecordStatusFlags => StatusManager?.GetRecordStatusFlags() ?? RecordStatusFlags.None;

        public bool IsFovorite
        {
            get => RecordStatusFlags.HasFlag(RecordStatusFlags.IsFovorite);
            set => SetStatus(RecordStatusFlags.IsFovorite, value);
        }

        public bool IsReaded { get; set; }

        public void SetStatus(RecordStatusFlags status, bool isTrue = false) => StatusManager?.SetRecordStatus(status, isTrue);

        #endregion
    }
}
