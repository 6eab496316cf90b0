using Fendezo.Framework.Core.Application;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Runs a template's query with the current setting: builds the SQL (fields, joins, filters,
    /// quick search, sorts, limit), executes it on the environment's database and gives the rows
    /// in a table named "resultset".
    /// </summary>
    public abstract class QueryEngineCore
    {
        public const string ResultTableName = "resultset";

        private QuerySettingCore currentSetting;

        protected QueryEngineCore(ApplicationEnvironmentCore environment)
        {
            Environment = environment;
        }

        protected QueryEngineCore(ApplicationEnvironmentCore environment, QueryTemplateCore template, bool isCachedTemplate = false, bool useManager = true)
            : this(environment)
        {
            QueryTemplateCore = template;
            IsCachedTemplate = isCachedTemplate;
            UseManager = useManager;
        }

        #region Properties

        public ApplicationEnvironmentCore Environment { get; }

        public QueryTemplateCore QueryTemplateCore { get; protected set; }

        public bool IsCachedTemplate { get; }

        public bool UseManager { get; }

        public bool IsInitialized { get; private set; }

        public string QueryId => QueryTemplateCore?.QueryId ?? "";

        public string Title => QueryTemplateCore?.Title ?? "";

        /// <summary>
        /// The full name of the template's row class.
        /// </summary>
        public string TemplateType => QueryTemplateCore?.GetOrmType()?.FullName ?? QueryTemplateCore?.GetType().FullName;

        public TemplateFieldsCollection Fields => QueryTemplateCore.Fields;

        public KeyObject KeyField => QueryTemplateCore?.KeyField;

        public string User { get; private set; } = "";

        public QuerySettingsCollection Settings { get; } = new QuerySettingsCollection();

        public QuerySettingCore DefaultSetting { get; protected set; }

        public QuerySettingCore CurrentSetting => currentSetting;

        /// <summary>
        /// The setting as chosen, before anything changed it for one execution.
        /// </summary>
        public QuerySettingCore OriginalCurrentSetting { get; protected set; }

        public CurrentSettingMode CurrentSettingMode { get; set; }

        public ColumnItemsCollection Columns => CurrentSetting?.Columns ?? new ColumnItemsCollection();

        public List<SortItem> Sort => CurrentSetting?.Sort ?? new List<SortItem>();

        public List<GroupItem> Groups { get; } = new List<GroupItem>();

        public List<GroupHeaderItem> GroupHeaders { get; } = new List<GroupHeaderItem>();

        /// <summary>
        /// Sorts that come before the setting's own.
        /// </summary>
        public List<SortItem> DefaultSort { get; } = new List<SortItem>();

        /// <summary>
        /// Conditions the list adds to every execution.
        /// </summary>
        public List<FilterExpression> DefaultFilters { get; } = new List<FilterExpression>();

        /// <summary>
        /// Conditions of the quick filter boxes.
        /// </summary>
        public List<FilterExpression> QuickFilter { get; } = new List<FilterExpression>();

        /// <summary>
        /// Text looked up (LIKE) in the template's quick search fields.
        /// </summary>
        public string QuickSearchText { get; set; } = "";

        /// <summary>
        /// A quick search that finds no row is cleared and the query run again without it.
        /// </summary>
        public bool QuickSearchClearIfNoRows { get; set; }

        /// <summary>
        /// Lets SelectAllRecords lift the row limit.
        /// </summary>
        public bool LetSelectAllRecords { get; set; }

        public int SelectAllRecords { get; set; }

        public int Limit { get; set; }

        /// <summary>
        /// Rows skipped before the first one read; int.MaxValue switches the limit off.
        /// </summary>
        public int LimitFirstRecord { get; set; }

        public bool UseFastReferencesLoadForOrm { get; set; }

        public QueryResult Result { get; protected set; }

        #endregion

        #region Settings

        public void Initialize() => Initialize(Environment?.UserName ?? "", false);

        /// <summary>
        /// Builds the template, takes its settings, adds the saved ones and chooses the current one.
        /// </summary>
        public virtual void Initialize(string user, bool loadSettingsBySecurityId)
        {
            User = user ?? "";
            if (UseManager) QueryManagerCore.Instance?.RegisterTemplate(QueryTemplateCore);
            QueryTemplateCore.EnvironmentCore = Environment;
            QueryTemplateCore.Initialize();

            Settings.Clear();
            foreach (var setting in QueryTemplateCore.Settings)
            {
                setting.Engine = this;
                Settings.Add(setting);
            }
            LoadSettingsCollection(Settings, loadSettingsBySecurityId);
            foreach (var setting in Settings)
            {
                setting.Engine = this;
                setting.AttachItems();
            }

            InitializeDefaultFilters();
            PrepareCurrentSettingFromDatabase();
            IsInitialized = true;
        }

        /// <summary>
        /// Adds the settings saved for the query; the engine of a program reads them from where it keeps them.
        /// </summary>
        public virtual void LoadSettingsCollection(QuerySettingsCollection destination, bool bySecurityId)
        {
        }

        /// <summary>
        /// Starts the list's conditions from the template's.
        /// </summary>
        public void InitializeDefaultFilters()
        {
            DefaultFilters.Clear();
            DefaultFilters.AddRange(QueryTemplateCore.GetDefaultFilters());
        }

        public void PrepareDefaultSetting()
        {
            DefaultSetting = QueryManagerCore.Instance?.GetDefaultSetting(this) ?? QueryTemplateCore.GetDefaultSetting();
            if (DefaultSetting != null) DefaultSetting.Engine = this;
        }

        public void RenewDefaultSetting() => PrepareDefaultSetting();

        /// <summary>
        /// Chooses the setting the query opens with: the default one.
        /// </summary>
        public virtual void PrepareCurrentSettingFromDatabase()
        {
            PrepareDefaultSetting();
            if (currentSetting == null && DefaultSetting != null)
                SetCurrentSetting(DefaultSetting);
        }

        public void SetCurrentSetting(QuerySettingCore setting)
        {
            if (setting == null) return;
            setting.Engine = this;
            OriginalCurrentSetting = setting;
            currentSetting = setting;
            GroupHeaders.Clear();
            GroupHeaders.AddRange(setting.GroupHeaders);
            Groups.Clear();
            Groups.AddRange(setting.Groups);
            UpdateCurrentSetting();
        }

        public void SetCurrentSettingBySystemGuid(string systemGuid)
        {
            var setting = Settings.FirstOrDefault(item => item.SystemGuid == QuerySettingCore.ConvertGuid(systemGuid));
            if (setting != null) SetCurrentSetting(setting);
        }

        /// <summary>
        /// Called when the current setting changes; a program remembers it here.
        /// </summary>
        protected virtual void UpdateCurrentSetting()
        {
        }

        #endregion

        #region Execution

        /// <summary>
        /// Takes the row limit of the current setting before the SQL is built.
        /// </summary>
        protected virtual void PrepareExecute()
        {
            if (!IsInitialized) Initialize();
            if (CurrentSetting != null)
            {
                Limit = CurrentSetting.Limit;
                SelectAllRecords = CurrentSetting.SelectAllRecords;
            }
        }

        public abstract QuerySqlGeneratorCore GetSqlGenerator();

        /// <summary>
        /// Refreshes what the SQL generator reads from the template and setting.
        /// </summary>
        protected virtual void RefreshSqlInfo()
        {
            if (!QueryTemplateCore.Fields.Contains(QueryTemplateCore.FavoritesKey)) return;
            (QueryTemplateCore as QueryTemplate)?.UpdateFavoritesExpression();
        }

        protected virtual TemplateField GetFieldForSelect(TemplateField field) => field;

        /// <summary>
        /// The fields the SELECT reads: those of the template and of the joined templates it uses.
        /// </summary>
        public IEnumerable<TemplateField> GetSelectFields()
        {
            var used = GetUsedTemplates();
            return Fields.Where(item => item.Template == null || used.Contains(item.Template)).Select(GetFieldForSelect).Where(item => item != null);
        }

        /// <summary>
        /// The template and the joined templates (with their parents) whose fields the current
        /// setting shows, sorts, groups or filters by, or the template's row formats and quick search
        /// read: a joined template of many rows to one (goods of a declaration) is read only by a
        /// setting that uses it, so the other settings give one row per record.
        /// </summary>
        public HashSet<QueryTemplateCore> GetUsedTemplates()
        {
            var fields = Columns.Select(item => item.Field)
                .Concat(DefaultSort.Concat(Sort).Select(item => item.Field))
                .Concat(Groups.Select(item => item.Field)).Concat(GroupHeaders.Select(item => item.Field))
                .Concat(GetActiveFilters().Concat(QueryTemplateCore.CellFormatter.SelectMany(item => item)).Select(item => item.Field))
                .Concat(QueryTemplateCore.QuickSearch);
            var used = new HashSet<QueryTemplateCore> { QueryTemplateCore };
            foreach (var field in fields.Where(item => item != null))
                for (var template = field.Template; template != null && used.Add(template); template = template.Parent) { }
            return used;
        }

        /// <summary>
        /// Every condition of the next execution: the template's and list's, the setting's, the
        /// quick filters and the quick search.
        /// </summary>
        public IEnumerable<FilterExpression> GetActiveFilters() =>
            DefaultFilters.Concat(CurrentSetting?.Filters ?? Enumerable.Empty<FilterExpression>())
                .Concat(QuickFilter.Where(item => item.Value?.ValueObject != null || item.Operation == "YES" || item.Operation == "NO"));

        public bool HasRowLimit => !(LetSelectAllRecords && SelectAllRecords == 1) && LimitFirstRecord != int.MaxValue;

        protected virtual void PrepareResultCollection(DataRowCollection resultRows)
        {
        }

        protected virtual string ReplaceSqlWithParameters(string sql, DbParametersList parameters) => sql;

        /// <summary>
        /// The SQL of the next execution with its parameter values written in (for showing it).
        /// </summary>
        public string GetSqlText()
        {
            PrepareExecute();
            var parameters = new DbParametersList();
            var sql = GetSqlGenerator().GenerateFullSql(parameters, LimitExecuteMode.AddToLimitString);
            return ReplaceSqlWithParameters(sql, parameters);
        }

        public DataSet ExecuteDataSet() => ExecuteDataSet(LimitExecuteMode.AddToLimitString);

        /// <summary>
        /// Runs the query. groupResult limits it to the rows of that group.
        /// </summary>
        public virtual DataSet ExecuteDataSet(LimitExecuteMode mode, QueryResult groupResult = null, bool isExplainMode = false)
        {
            PrepareExecute();
            var table = Run(mode, groupResult);
            if (table.Rows.Count == 0 && QuickSearchClearIfNoRows && !string.IsNullOrWhiteSpace(QuickSearchText))
            {
                QuickSearchText = "";
                table = Run(mode, groupResult);
            }

            PrepareResultCollection(table.Rows);
            Result = new QueryResult(table, groupResult?.Header);
            var dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        public DataTable Execute() => ExecuteDataSet().Tables[ResultTableName];

        private DataTable Run(LimitExecuteMode mode, QueryResult groupResult)
        {
            // The tables of the row classes read are made in their plainest form when the database lacks them.
            foreach (var template in QueryTemplateCore.JoinedTemplates.Prepend(QueryTemplateCore).Where(item => item.GetOrmType() != null))
                Environment.Database.EnsureTable(template.GetOrmType());
            var parameters = new DbParametersList();
            var generator = GetSqlGenerator();
            var sql = generator.GenerateFullSql(parameters, mode, groupResult?.Header);
            var table = Environment.Database.ExecuteDataTable(sql, parameters);
            table.TableName = ResultTableName;
            return table;
        }

        /// <summary>
        /// One row per group of the current grouping, with the group's values and its row count (COUNT).
        /// </summary>
        public virtual DataRowCollection ExecuteGroupSummary(LimitExecuteMode mode = LimitExecuteMode.AddToLimitString)
        {
            PrepareExecute();
            var parameters = new DbParametersList();
            var sql = GetSqlGenerator().GenerateGroupSummarySql(parameters);
            var table = Environment.Database.ExecuteDataTable(sql, parameters);
            table.TableName = ResultTableName;
            return table.Rows;
        }

        #endregion
    }
}
