/*
 * Builds a WHERE condition from chained calls by recording each condition, connector and bracket
 * as a part, in call order. The parts are turned into SQL only when GetWhereSql is called with a
 * database. That database quotes the field names, and every value is bound as a parameter appended
 * to the caller's list, named from the list's count. Sort orders are kept apart and written by
 * GetOrderSql. Each call returns the same instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// A filter built by chained calls, e.g. new Expression().Eq("a", 1).And().Sub().Like("b", "x%").Or().Ne("c", 2).End().
    /// Two conditions with no And()/Or() between them are joined by AND. Values always go as
    /// parameters.
    /// </summary>
    public class Expression
    {
        private enum PartKind { Condition, And, Or, Open, Close }

        /// <summary>
        /// One recorded step: Kind says what it is, and only conditions use Field, Operator and
        /// Values.
        /// </summary>
        private class Part
        {
            public PartKind Kind;
            public string Field;
            public string Operator;
            /// <summary>
            /// One value for most operators, two for BETWEEN, any number for IN.
            /// </summary>
            public object[] Values;
        }

        private readonly List<Part> parts = new List<Part>();
        /// <summary>
        /// Field name and ascending flag, in the order Order was called.
        /// </summary>
        private readonly List<KeyValuePair<string, bool>> orders = new List<KeyValuePair<string, bool>>();

        /// <summary>
        /// True only when no condition, connector or bracket has been added; sort orders do not
        /// count.
        /// </summary>
        public bool IsEmpty => parts.Count == 0;

        private Expression AddCondition(string field, string op, params object[] values)
        {
            // A document's item (box) stands for its value.
            values = values.Select(value => value is Fendezo.Framework.Core.Documents.IDocumentItem item ? item.ValueObject : value).ToArray();
            parts.Add(new Part { Kind = PartKind.Condition, Field = field, Operator = op, Values = values });
            return this;
        }

        private Expression AddPart(PartKind kind)
        {
            parts.Add(new Part { Kind = kind });
            return this;
        }

        /// <summary>
        /// A null value is written as IS NULL instead of being bound.
        /// </summary>
        public Expression Eq(string field, object value) => AddCondition(field, "=", value);

        /// <summary>
        /// A null value gives IS NOT NULL.
        /// </summary>
        public Expression Ne(string field, object value) => AddCondition(field, "<>", value);

        /// <summary>
        /// The value is bound as it is, so any % or _ in it act as wildcards: x% means begins with
        /// x.
        /// </summary>
        public Expression Like(string field, object value) => AddCondition(field, "LIKE", value);

        public Expression Lt(string field, object value) => AddCondition(field, "<", value);

        public Expression Between(string field, object from, object to) => AddCondition(field, "BETWEEN", from, to);

        /// <summary>
        /// The values are copied into an array at call time. Null gives no values, which later
        /// writes 1 = 0 and matches nothing.
        /// </summary>
        public Expression In(string field, IEnumerable values) =>
            AddCondition(field, "IN", values == null ? new object[0] : values.Cast<object>().ToArray());

        public Expression And() => AddPart(PartKind.And);

        public Expression Or() => AddPart(PartKind.Or);

        public Expression Sub() => AddPart(PartKind.Open);

        public Expression End() => AddPart(PartKind.Close);

        public Expression Order(string field, bool ascending = true)
        {
            orders.Add(new KeyValuePair<string, bool>(field, ascending));
            return this;
        }

        /// <summary>
        /// The condition text (without WHERE); its parameters are added to the list.
        /// </summary>
        public string GetWhereSql(DatabaseCore database, List<DbParameter> parameters)
        {
            var sql = new StringBuilder();
            // A condition or a closing bracket just written: the next condition needs a connector.
            bool needsConnector = false;

            // Example from the class summary, with MySQL quoting and an empty list: `a` = @p0 AND
            // (`b` LIKE @p1 OR `c` <> @p2).
            foreach (var part in parts)
            {
                switch (part.Kind)
                {
                    case PartKind.And:
                    case PartKind.Or:
                        // A connector with nothing before it, such as a leading And() or one right
                        // after Sub(), is dropped. Either way the flag resets, so the next
                        // condition gets no extra AND.
                        if (needsConnector)
                            sql.Append(part.Kind == PartKind.And ? " AND " : " OR ");
                        needsConnector = false;
                        break;
                    case PartKind.Open:
                        // A bracket opened right after a condition is joined with AND, the same as
                        // two plain conditions.
                        if (needsConnector) sql.Append(" AND ");
                        sql.Append("(");
                        needsConnector = false;
                        break;
                    case PartKind.Close:
                        sql.Append(")");
                        // After a closing bracket, the next condition or bracket needs a
                        // connector, just as after a condition.
                        needsConnector = true;
                        break;
                    default:
                        if (needsConnector) sql.Append(" AND ");
                        sql.Append(GetConditionSql(database, part, parameters));
                        needsConnector = true;
                        break;
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Empty when Order was never called; the caller decides whether to write ORDER BY.
        /// </summary>
        public string GetOrderSql(DatabaseCore database) =>
            string.Join(", ", orders.Select(item => database.QuoteName(item.Key) + (item.Value ? " ASC" : " DESC")));

        private string AddParameter(DatabaseCore database, object value, List<DbParameter> parameters)
        {
            // Named from the list's current size, so names keep growing when the list already
            // holds others: with two already there, the next one is @p2.
            string name = "@p" + parameters.Count;
            parameters.Add(database.GetDbParameter(name, value));
            return name;
        }

        private string GetConditionSql(DatabaseCore database, Part part, List<DbParameter> parameters)
        {
            string field = database.QuoteName(part.Field);

            switch (part.Operator)
            {
                case "IN":
                    // An empty list gives an always-false condition instead of an invalid IN ().
                    if (part.Values.Length == 0) return "1 = 0";
                    return field + " IN (" + string.Join(", ", part.Values.Select(item => AddParameter(database, item, parameters))) + ")";
                case "BETWEEN":
                    // Binds two parameters, the lower limit first; SQL BETWEEN includes both
                    // limits.
                    return field + " BETWEEN " + AddParameter(database, part.Values[0], parameters) + " AND " + AddParameter(database, part.Values[1], parameters);
                default:
                    var value = part.Values[0];
                    // A null value cannot be compared with = or <> in SQL, so it becomes IS NULL,
                    // or IS NOT NULL for Ne.
                    if (value == null)
                        return field + (part.Operator == "<>" ? " IS NOT NULL" : " IS NULL");
                    return field + " " + part.Operator + " " + AddParameter(database, value, parameters);
            }
        }
    }
}
