using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// One way of showing a query: its columns, sorts, groups, filters and row limit. System
    /// settings are made by the template (SystemGuid), user settings by the user (Guid).
    /// </summary>
    public abstract class QuerySettingCore
    {
        private QueryTemplateCore template;

        protected QuerySettingCore()
        {
        }

        protected QuerySettingCore(QueryEngineCore engine)
        {
            Engine = engine;
        }

        protected QuerySettingCore(QueryEngineCore engine, string name, string description) : this(engine)
        {
            Name = name;
            Description = description;
        }

        protected QuerySettingCore(QueryTemplateCore template, string name, string description, QuerySettingDelegate settingsFunction, bool isSystem)
        {
            this.template = template;
            Name = name;
            Description = description;
            SettingsFunction = settingsFunction;
            IsSystem = isSystem;
        }

        [XmlIgnore]
        public QueryEngineCore Engine { get; set; }

        [XmlIgnore]
        public QueryTemplateCore Template
        {
            get => template ?? Engine?.QueryTemplateCore;
            set => template = value;
        }

        [XmlIgnore]
        public QuerySettingDelegate SettingsFunction { get; set; }

        public int Id { get; set; }

        public string Guid { get; set; } = System.Guid.NewGuid().ToString("D").ToUpperInvariant();

        public string SystemGuid { get; set; } = "";

        public string Name { get; set; } = "";

        public string Description { get; set; } = "";

        public string Title => string.IsNullOrEmpty(Name) ? Description : Name;

        public string GetTitle() => Title;

        public string User { get; set; } = "";

        public bool IsSystem { get; set; }

        public bool IsDefault { get; set; }

        [XmlIgnore]
        public bool IsNew { get; set; } = true;

        public bool IsDeleted { get; set; }

        [XmlIgnore]
        public bool IsLoaded { get; set; }

        /// <summary>
        /// While set, changes to the setting are not counted as the user's.
        /// </summary>
        [XmlIgnore]
        public bool IgnoreSettingChange { get; set; }

        /// <summary>
        /// The key of a user setting: its Guid.
        /// </summary>
        public string Key => Guid;

        public string GetSystemKey() => SystemGuid;

        public ColumnItemsCollection Columns { get; set; } = new ColumnItemsCollection();

        public List<SortItem> Sort { get; set; } = new List<SortItem>();

        public List<GroupItem> Groups { get; set; } = new List<GroupItem>();

        public List<GroupHeaderItem> GroupHeaders { get; set; } = new List<GroupHeaderItem>();

        public List<SummaryItem> Summary { get; set; } = new List<SummaryItem>();

        public List<FilterExpression> Filters { get; set; } = new List<FilterExpression>();

        /// <summary>
        /// 1: every row is read; 0: at most Limit rows.
        /// </summary>
        public int SelectAllRecords { get; set; }

        public int Limit { get; set; }

        public LoadRecordsType LoadRecordsType { get; set; } = LoadRecordsType.Asynchronously;

        public int LoadRecordsOrder { get; set; }

        public bool IsQuickFilterHidden { get; set; }

        public bool AutoSave { get; set; }

        public bool RunOnload { get; set; }

        public QueryPrintSetting Print { get; set; } = new QueryPrintSetting();

        /// <summary>
        /// Fills the setting by its template's function (system settings).
        /// </summary>
        public void Build()
        {
            if (SettingsFunction == null) return;
            bool ignore = IgnoreSettingChange;
            IgnoreSettingChange = true;
            SettingsFunction(this);
            IgnoreSettingChange = ignore;
            AttachItems();
        }

        /// <summary>
        /// Makes every entry belong to this setting, so it finds its field in this setting's template.
        /// </summary>
        public void AttachItems()
        {
            foreach (var item in Columns.Cast<SettingItem>().Concat(Sort).Concat(Groups).Concat(GroupHeaders).Concat(Summary))
                if (item != null) item.Setting = this;
            foreach (var item in Filters)
                if (item != null) item.Setting = this;
        }

        /// <summary>
        /// Takes over everything but the identity (Id) and the owner (Engine) from the source.
        /// </summary>
        public virtual void FillFrom(QuerySettingCore source)
        {
            Guid = source.Guid;
            SystemGuid = source.SystemGuid;
            Name = source.Name;
            Description = source.Description;
            User = source.User;
            IsSystem = source.IsSystem;
            IsDefault = source.IsDefault;
            IsDeleted = source.IsDeleted;
            IsLoaded = source.IsLoaded;
            IsNew = source.IsNew;
            SelectAllRecords = source.SelectAllRecords;
            Limit = source.Limit;
            LoadRecordsType = source.LoadRecordsType;
            LoadRecordsOrder = source.LoadRecordsOrder;
            IsQuickFilterHidden = source.IsQuickFilterHidden;
            AutoSave = source.AutoSave;
            RunOnload = source.RunOnload;
            Print = new QueryPrintSetting { PageOrientation = source.Print?.PageOrientation ?? QueryPageOrientation.Portrait };
            Columns = new ColumnItemsCollection();
            Columns.AddRange(source.Columns.Select(item => new ColumnItem { Key = item.Key, Width = item.Width, IsFullWidthColumn = item.IsFullWidthColumn }));
            Sort = source.Sort.Select(item => new SortItem { Key = item.Key, SortType = item.SortType }).ToList();
            Groups = source.Groups.Select(item => new GroupItem { Key = item.Key }).ToList();
            GroupHeaders = source.GroupHeaders.Select(item => new GroupHeaderItem { Key = item.Key }).ToList();
            Summary = source.Summary.Select(item => new SummaryItem { Key = item.Key }).ToList();
            Filters = source.Filters.Select(item => new FilterExpression { FieldKey = item.FieldKey, Operation = item.Operation, Value = item.Value, SqlExpression = item.SqlExpression, Name = item.Name, HasBeginBracket = item.HasBeginBracket, HasEndBracket = item.HasEndBracket, LogicalOperation = item.LogicalOperation }).ToList();
            AttachItems();
        }

        /// <summary>
        /// A system setting of the template, filled by settingsFunction, under the given GUID.
        /// </summary>
        public static QuerySettingCore CreateSystem(QueryTemplateCore template, string name, string description,
            QuerySettingDelegate settingsFunction, string systemGuid)
        {
            var setting = QueryManagerCore.Instance?.CreateQuerySetting(template, name, description, settingsFunction, true)
                ?? new QuerySetting(template, name, description, settingsFunction, true);
            setting.SystemGuid = ConvertGuid(systemGuid);
            return setting;
        }

        /// <summary>
        /// The one spelling of a GUID used in settings: upper case, no braces.
        /// </summary>
        public static string ConvertGuid(string guid)
        {
            if (guid == null) return null;
            return System.Guid.TryParse(guid, out var parsed) ? parsed.ToString("D").ToUpperInvariant() : guid.Trim().ToUpperInvariant();
        }
    }
}
