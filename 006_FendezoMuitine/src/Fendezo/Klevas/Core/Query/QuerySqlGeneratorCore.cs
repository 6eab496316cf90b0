/*
 * Builds one SQL statement from the engine's current state. It takes SELECT from the engine's
 * select fields, FROM with nested joins of the used templates, and WHERE from active filters,
 * quick search and an optional group header row, then adds GROUP BY, ORDER BY and a row limit.
 * GenerateFullSql gathers the parts and GenerateSqlSentence joins them; each part ends with a
 * space, so they join directly. Values become parameters through the abstract GetSqlParameter,
 * which a subclass supplies. Parameter names come from the list's current count, so all parts of
 * one statement must share one list.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Writes the SQL of an engine's next execution. Fields are selected under their keys; a
    /// joined template is LEFT (or INNER) JOINed by its join expression.
    /// </summary>
    public abstract class QuerySqlGeneratorCore
    {
        /// <summary>
        /// The placeholder is escaped so the regex matches it literally, ignoring case, when
        /// GenerateSort replaces it.
        /// </summary>
        private static readonly Regex bgRegex = new Regex(Regex.Escape(TemplateField.BgPlaceholder), RegexOptions.IgnoreCase);

        /// <summary>
        /// Reset to false by Clear, which GenerateSqlSentence calls before it joins the parts.
        /// </summary>
        protected bool isUnionMode;

        protected QuerySqlGeneratorCore(QueryEngineCore engine)
        {
            Engine = engine;
            FilterSqlGenerator = new FilterSqlGenerator(this);
        }

        public QueryEngineCore Engine { get; }

        public FilterSqlGenerator FilterSqlGenerator { get; }

        protected Regex GetBgRegex() => bgRegex;

        protected abstract DbParameter GetSqlParameter(string parameterName, object parameterValue);

        /// <summary>
        /// Filters and favourites receive this method as a delegate, so they add parameters through
        /// the same subclass factory.
        /// </summary>
        internal DbParameter CreateParameter(string parameterName, object parameterValue) => GetSqlParameter(parameterName, parameterValue);

        public virtual void Clear()
        {
            isUnionMode = false;
        }

        /// <summary>
        /// Every field, search, group and join expression passes through the database's
        /// AdjustExpression before it is written.
        /// </summary>
        private string Adjust(string expression) => Engine.Environment.Database.AdjustExpression(expression, false);

        private string Quote(string name) => Engine.Environment.Database.QuoteName(name);

        /// <summary>
        /// Each select field is written as its adjusted expression aliased by its quoted key;
        /// fields A and B give "SELECT a AS A, b AS B " with the database's quoting.
        /// </summary>
        public string GenerateSelect() =>
            "SELECT " + string.Join(", ", Engine.GetSelectFields().Select(item => Adjust(item.GetSqlExpression()) + " AS " + Quote(item.Key))) + " ";

        public string GenerateFrom()
        {
            var template = Engine.QueryTemplateCore;
            return "FROM " + Resolve(template.FromExpression, template) + GenerateJoins(template, Engine.GetUsedTemplates()) + " ";
        }

        /// <summary>
        /// Recurses depth first: each used child is joined, then its own used children, so a
        /// grandchild always follows its parent. A child missing from used is skipped together with
        /// its whole subtree, even when a grandchild is in used.
        /// </summary>
        private string GenerateJoins(QueryTemplateCore template, HashSet<QueryTemplateCore> used)
        {
            string result = "";
            foreach (var child in template.JoinedTemplates.Where(used.Contains))
            {
                result += (child.JoinType == QueryJoinType.Inner ? " INNER JOIN " : " LEFT JOIN ") + Resolve(child.FromExpression, child)
                    + " ON " + Adjust(Resolve(child.JoinExpression, child)) + GenerateJoins(child, used);
            }
            return result;
        }

        /// <summary>
        /// Null text becomes "". The bg placeholder becomes the template's full prefix and bc
        /// becomes its parent's, or "" at the root; for child "PR" under "CM", bg gives "CMPR" and
        /// bc gives "CM".
        /// </summary>
        private static string Resolve(string text, QueryTemplateCore template) =>
            (text ?? "").Replace(TemplateField.BgPlaceholder, template.Prefix).Replace(TemplateField.BcPlaceholder, template.Parent?.Prefix ?? "");

        /// <summary>
        /// The WHERE part (or ""), with its values added to parameters. header limits the rows to one group.
        /// </summary>
        public string GenerateWhere(DbParametersList parameters, DataRow header = null)
        {
            var conditions = new List<string>();
            var filters = Engine.GetActiveFilters().ToList();
            // The active filters are combined into one bracketed condition, and their values are
            // added to parameters as they are written.
            if (filters.Count > 0)
                conditions.Add("(" + Adjust(FilterExpression.Combine(filters, filter => filter.GetSql(CreateParameter, parameters))) + ")");

            var search = Engine.QuickSearchText?.Trim();
            var searchFields = Engine.QueryTemplateCore.QuickSearch;
            if (!string.IsNullOrEmpty(search) && searchFields.Count > 0)
            {
                // The name uses the current count; with two parameters already present it is
                // "@q2". One parameter matching the trimmed text anywhere serves every quick
                // search field, joined by OR.
                string name = "@q" + parameters.Count;
                parameters.Add(GetSqlParameter(name, "%" + search + "%"));
                conditions.Add("(" + string.Join(" OR ", searchFields.Select(item => Adjust(item.GetSqlExpression()) + " LIKE " + name)) + ")");
            }

            if (header != null)
            {
                // Only groups whose field key is a column of the header's table are used. A DBNull
                // value becomes IS NULL, because "= NULL" matches no row.
                foreach (var group in Engine.Groups.Where(item => item.Field != null && header.Table.Columns.Contains(item.Field.Key)))
                {
                    var value = header[group.Field.Key];
                    if (value == System.DBNull.Value)
                        conditions.Add(Adjust(group.Field.GetSqlExpression()) + " IS NULL");
                    else
                    {
                        string name = "@g" + parameters.Count;
                        parameters.Add(GetSqlParameter(name, value));
                        conditions.Add(Adjust(group.Field.GetSqlExpression()) + " = " + name);
                    }
                }
            }

            return conditions.Count == 0 ? "" : "WHERE " + string.Join(" AND ", conditions) + " ";
        }

        public string GenerateGroup()
        {
            var template = Engine.QueryTemplateCore;
            return string.IsNullOrWhiteSpace(template.GroupExpression) ? "" : "GROUP BY " + Resolve(template.GroupExpression, template) + " ";
        }

        /// <summary>
        /// Sorts by the result field name with the bg placeholder replaced by the field's prefix,
        /// ascending unless Descending.
        /// </summary>
        protected virtual string GenerateSort(TemplateField item, QuerySortType sortType) =>
            GetBgRegex().Replace(item.ResultFieldName, item.Prefix) + (sortType == QuerySortType.Descending ? " DESC" : " ASC");

        /// <summary>
        /// The ORDER BY part: the default sorts, then the groups, then the setting's sorts.
        /// </summary>
        public string Generate(IEnumerable<SortItem> defaultSort, IEnumerable<GroupItem> groups, IEnumerable<SortItem> sort)
        {
            var parts = new List<string>();
            foreach (var item in defaultSort.Where(item => item.Field != null))
                parts.Add(GenerateSort(item.Field, item.SortType));
            foreach (var item in groups.Where(item => item.Field != null))
                parts.Add(GenerateSort(item.Field, item.SortType));
            foreach (var item in sort.Where(item => item.Field != null))
                parts.Add(GenerateSort(item.Field, item.SortType));
            // Distinct keeps the first of identical parts, so a field in the default sort and the
            // groups appears once at its earlier place. The same field in opposite directions
            // stays twice.
            parts = parts.Distinct().ToList();
            return parts.Count == 0 ? "" : "ORDER BY " + string.Join(", ", parts) + " ";
        }

        public string GenerateLimit()
        {
            // There is no limit without HasRowLimit or with Limit at or below zero. A positive
            // CustomLimit wins; with limit 50 and LimitFirstRecord 100, the database's limit SQL
            // is followed by " OFFSET 100".
            if (!Engine.HasRowLimit || Engine.Limit <= 0) return "";
            int limit = Engine.Result != null && Engine.Result.CustomLimit > 0 ? Engine.Result.CustomLimit : Engine.Limit;
            string sql = Engine.Environment.Database.GetLimitSql(limit);
            if (Engine.LimitFirstRecord > 0)
                sql += " OFFSET " + Engine.LimitFirstRecord;
            return sql;
        }

        /// <summary>
        /// Clear runs first so union mode starts off. ignoreSorts drops only the ORDER BY part.
        /// </summary>
        public virtual string GenerateSqlSentence(string selectString, string fromString, string whereString, string groupString,
            string sortString = "", string limitString = "", bool createUnions = false, bool ignoreUnions = false, bool ignoreSorts = false)
        {
            Clear();
            return selectString + fromString + whereString + groupString + (ignoreSorts ? "" : sortString) + limitString;
        }

        public string GenerateFullSql(DbParametersList parameters, LimitExecuteMode mode, DataRow header = null)
        {
            // The limit is written only in AddToLimitString mode. Favourites parameters are added
            // before WHERE, so their names take the lower counts.
            string limit = mode == LimitExecuteMode.AddToLimitString ? GenerateLimit() : "";
            (Engine.QueryTemplateCore as QueryTemplate)?.AddFavoritesParameters(parameters, CreateParameter);
            return GenerateSqlSentence(GenerateSelect(), GenerateFrom(), GenerateWhere(parameters, header), GenerateGroup(),
                Generate(Engine.DefaultSort, Engine.Groups, Engine.Sort), limit);
        }

        /// <summary>
        /// One row per group: the group fields and COUNT.
        /// </summary>
        public string GenerateGroupSummarySql(DbParametersList parameters)
        {
            // With no grouped fields, one COUNT row is read over FROM and WHERE. Otherwise each
            // group expression is selected under its key, repeated in GROUP BY and ordered by the
            // groups alone.
            var groups = Engine.Groups.Where(item => item.Field != null).Select(item => item.Field).ToList();
            (Engine.QueryTemplateCore as QueryTemplate)?.AddFavoritesParameters(parameters, CreateParameter);
            if (groups.Count == 0)
                return "SELECT COUNT(*) AS " + Quote("COUNT") + " " + GenerateFrom() + GenerateWhere(parameters);
            var expressions = groups.Select(item => Adjust(item.GetSqlExpression())).ToList();
            return "SELECT " + string.Join(", ", groups.Select((item, index) => expressions[index] + " AS " + Quote(item.Key)))
                + ", COUNT(*) AS " + Quote("COUNT") + " " + GenerateFrom() + GenerateWhere(parameters)
                + "GROUP BY " + string.Join(", ", expressions) + " " + Generate(Enumerable.Empty<SortItem>(), Engine.Groups, Enumerable.Empty<SortItem>());
        }
    }
}
