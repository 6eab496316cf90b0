/*
 * Represents one filter condition of a query and turns it into SQL or tests it against a DataRow
 * already fetched. A list of conditions is joined by each one's logical operation and brackets,
 * either as SQL text by Combine or as a truth value by IsMatch. IsMatch tokenises the conditions
 * and parses them with AND binding before OR. The field comes from the query setting's template by
 * key when it is not set directly, and values are bound as parameters named from the list's count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// A condition on one field: "=", "&lt;&gt;", "&lt;", "&lt;=", "&gt;", "&gt;=", "LIKE", "IN" with
    /// a value, or "YES"/"NO" (the field is true/false) without one.
    /// </summary>
    public class FilterExpression
    {
        /// <summary>
        /// Set by the constructor or the Field setter; when null, Field looks the key up in the
        /// template.
        /// </summary>
        private TemplateField templateField;

        public FilterExpression()
        {
        }

        public FilterExpression(QuerySettingCore setting, TemplateField field, string operation, FilterValue value = null)
        {
            Setting = setting;
            templateField = field;
            FieldKey = field?.Key;
            Operation = operation;
            Value = value;
        }

        /// <summary>
        /// A condition written as SQL (e.g. ident2 LIKE "01%"); field and value are then only
        /// what it is about.
        /// </summary>
        public FilterExpression(QuerySettingCore setting, string sqlExpression, TemplateField field, FilterValue value, string name)
            : this(setting, field, "=", value)
        {
            // Operation stays = from the chained constructor, but SqlExpression takes precedence
            // over it in GetSql and IsMatch.
            SqlExpression = sqlExpression;
            Name = name;
        }

        [XmlIgnore]
        public QuerySettingCore Setting { get; set; }

        public string SqlExpression { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// A bracket opens before this condition.
        /// </summary>
        public bool HasBeginBracket { get; set; }

        /// <summary>
        /// A bracket closes after this condition.
        /// </summary>
        public bool HasEndBracket { get; set; }

        /// <summary>
        /// How the condition joins the one before it.
        /// </summary>
        public QueryLogicalOperation LogicalOperation { get; set; }

        /// <summary>
        /// The conditions joined by their LogicalOperation, with their brackets.
        /// </summary>
        public static string Combine(IEnumerable<FilterExpression> filters, Func<FilterExpression, string> conditionGetter)
        {
            var sql = new System.Text.StringBuilder();
            foreach (var filter in filters)
            {
                var condition = conditionGetter(filter);
                // A filter that yields no SQL becomes 1 = 1, so the connectors around it still
                // make sense.
                if (string.IsNullOrEmpty(condition)) condition = "1 = 1";
                // The first filter's LogicalOperation is ignored since nothing comes before it.
                // Example: A with a begin bracket, B with Or and an end bracket, and C with And
                // give (a OR b) AND c.
                if (sql.Length > 0)
                    sql.Append(filter.LogicalOperation == QueryLogicalOperation.Or ? " OR " : " AND ");
                sql.Append(filter.HasBeginBracket ? "(" : "").Append(condition).Append(filter.HasEndBracket ? ")" : "");
            }
            return sql.ToString();
        }

        /// <summary>
        /// Whether a result row meets the conditions joined by their LogicalOperation, with their
        /// brackets (AND binds before OR).
        /// </summary>
        public static bool IsMatch(IList<FilterExpression> filters, DataRow row)
        {
            // Tokens: "&", "|", "(", ")", or the condition's result.
            var tokens = new List<object>();
            for (int index = 0; index < filters.Count; index++)
            {
                var filter = filters[index];
                // Joins the same way as Combine: Or gives |, anything else gives &. Each condition
                // is evaluated here, before parsing.
                if (index > 0) tokens.Add(filter.LogicalOperation == QueryLogicalOperation.Or ? "|" : "&");
                if (filter.HasBeginBracket) tokens.Add("(");
                tokens.Add(filter.IsMatch(row));
                if (filter.HasEndBracket) tokens.Add(")");
            }
            int position = 0;
            // Example: the tokens true | false & false parse as true | (false & false), which is
            // true.
            return ParseOr(tokens, ref position);
        }

        private static bool ParseOr(List<object> tokens, ref int position)
        {
            bool result = ParseAnd(tokens, ref position);
            while (position < tokens.Count && "|".Equals(tokens[position]))
            {
                position++;
                // The parse call comes first and | does not short-circuit, so the right side's
                // tokens are always consumed, even when result is already true.
                result = ParseAnd(tokens, ref position) | result;
            }
            return result;
        }

        private static bool ParseAnd(List<object> tokens, ref int position)
        {
            bool result = ParseFactor(tokens, ref position);
            while (position < tokens.Count && "&".Equals(tokens[position]))
            {
                position++;
                // Same ordering as in ParseOr: the right side is always parsed, so the position
                // moves past it.
                result = ParseFactor(tokens, ref position) & result;
            }
            return result;
        }

        private static bool ParseFactor(List<object> tokens, ref int position)
        {
            // Running out of tokens, for example after a trailing connector, counts as true.
            if (position >= tokens.Count) return true;
            if ("(".Equals(tokens[position]))
            {
                position++;
                bool result = ParseOr(tokens, ref position);
                // A missing closing bracket is tolerated; the group simply ends where the tokens
                // end.
                if (position < tokens.Count && ")".Equals(tokens[position])) position++;
                return result;
            }
            var value = tokens[position++];
            // Any token that is not a true bool counts as false.
            return value is bool flag && flag;
        }

        [XmlIgnore]
        public TemplateField Field
        {
            // Looks the key up in Setting.Template.Fields only when no field object is held; a
            // missing setting, template or key gives null.
            get => templateField ?? (FieldKey != null && Setting?.Template?.Fields.Contains(FieldKey) == true ? Setting.Template.Fields[FieldKey] : null);
            set { templateField = value; FieldKey = value?.Key; }
        }

        /// <summary>
        /// Serialised in place of Field, which is XmlIgnore. After deserialisation, Field is found
        /// through this key once Setting is assigned.
        /// </summary>
        public string FieldKey { get; set; }

        public string Operation { get; set; }

        public FilterValue Value { get; set; }

        /// <summary>
        /// The SQL condition; values go into parameters.
        /// </summary>
        public string GetSql(Func<string, object, DbParameter> parameterFactory, List<DbParameter> parameters)
        {
            // A condition written as SQL is used verbatim and binds nothing.
            if (!string.IsNullOrEmpty(SqlExpression)) return SqlExpression;
            var expression = Field?.GetSqlExpression();
            // No field, or no SQL expression for it, gives empty text, which Combine turns into 1
            // = 1.
            if (string.IsNullOrEmpty(expression)) return "";
            // The operation is trimmed and upper-cased, so like, LIKE and " Like " act the same;
            // null means =.
            string op = (Operation ?? "=").Trim().ToUpperInvariant();
            switch (op)
            {
                case "YES":
                    // YES needs no value: any non-zero field is true. NO also treats NULL as
                    // false.
                    return "(" + expression + ") <> 0";
                case "NO":
                    return "(" + expression + " IS NULL OR " + expression + " = 0)";
            }

            var value = Value?.ValueObject;
            if (value == null)
                return expression + (op == "<>" || op == "!=" ? " IS NOT NULL" : " IS NULL");

            // A string is IEnumerable too, so it is excluded here and bound as a single value.
            if (op == "IN" && value is System.Collections.IEnumerable list && !(value is string))
            {
                var names = list.Cast<object>().Select(item => AddParameter(parameterFactory, parameters, item)).ToList();
                // Example: "in" with values 1 and 2 and an empty list gives field IN (@f0, @f1);
                // no items give 1 = 0.
                return names.Count == 0 ? "1 = 0" : expression + " IN (" + string.Join(", ", names) + ")";
            }
            // != is written as SQL's <>.
            return expression + " " + (op == "!=" ? "<>" : op) + " " + AddParameter(parameterFactory, parameters, value);
        }

        private static string AddParameter(Func<string, object, DbParameter> parameterFactory, List<DbParameter> parameters, object value)
        {
            // Named from the list's count, so adding to a list that already holds parameters keeps
            // the names growing: with one already there, the next is @f1.
            string name = "@f" + parameters.Count;
            parameters.Add(parameterFactory(name, value));
            return name;
        }

        /// <summary>
        /// Whether a result row meets the condition.
        /// </summary>
        public bool IsMatch(DataRow row)
        {
            // SQL text cannot be checked against a row, so such a condition always counts as met.
            if (!string.IsNullOrEmpty(SqlExpression)) return true;
            var key = Field?.Key ?? FieldKey;
            // A missing row or key, or a column the row lacks, means no match.
            if (row == null || key == null || !row.Table.Columns.Contains(key)) return false;
            var cell = row[key];
            string op = (Operation ?? "=").Trim().ToUpperInvariant();
            if (op == "YES") return IsTrue(cell);
            if (op == "NO") return !IsTrue(cell);

            var value = Value?.ValueObject;
            if (cell == DBNull.Value || cell == null)
                return value == null ? op == "=" : op == "<>" || op == "!=";
            // With a non-null cell and a null value, only <> or != match.
            if (value == null) return op == "<>" || op == "!=";

            int comparison = Compare(cell, value);
            switch (op)
            {
                case "=": return comparison == 0;
                case "<>":
                case "!=": return comparison != 0;
                case "<": return comparison < 0;
                case "<=": return comparison <= 0;
                case ">": return comparison > 0;
                case ">=": return comparison >= 0;
                case "LIKE":
                    // The outer % signs are dropped and the rest is searched for anywhere in the
                    // cell, ignoring case: pattern 01% matches a cell X01Y.
                    var pattern = Convert.ToString(value, CultureInfo.InvariantCulture).Trim('%');
                    return Convert.ToString(cell, CultureInfo.InvariantCulture).IndexOf(pattern, StringComparison.OrdinalIgnoreCase) >= 0;
                // Operators without a case here, IN among them, never match a row.
                default: return false;
            }
        }

        private static bool IsTrue(object cell)
        {
            if (cell == null || cell == DBNull.Value) return false;
            if (cell is bool flag) return flag;
            // Text counts as true when it is 1, T or true, ignoring case and surrounding spaces.
            if (cell is string text) return text.Trim() == "1" || text.Trim().Equals("T", StringComparison.OrdinalIgnoreCase) || text.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
            // Any other value must convert to a number, and any non-zero number is true.
            return Convert.ToDecimal(cell, CultureInfo.InvariantCulture) != 0;
        }

        private static int Compare(object cell, object value)
        {
            // If either side is text, both sides are compared as trimmed text ignoring case, so
            // numbers held as text compare character by character.
            if (cell is string || value is string)
                return string.Compare(Convert.ToString(cell, CultureInfo.InvariantCulture)?.Trim(), Convert.ToString(value, CultureInfo.InvariantCulture)?.Trim(), StringComparison.OrdinalIgnoreCase);
            // A date cell converts the value to DateTime before comparing.
            if (cell is DateTime cellDate)
                return cellDate.CompareTo(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
            // Everything else is compared as decimals: an int cell 5 and a double value 5.0
            // compare equal.
            return Convert.ToDecimal(cell, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
        }
    }
}
