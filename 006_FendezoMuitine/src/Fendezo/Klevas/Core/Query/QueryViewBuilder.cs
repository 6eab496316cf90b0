/*
 * Turns a row class into what a query template needs: table name, FROM text, fields, default
 * columns and sorts, key and search-key fields, and repeatable GUIDs. The constructor does all the
 * work once. It gets the table mapping, builds one Field per table column from the column's
 * [Field] attribute or from its property type, and keeps that list for the getters. Key and
 * search-key names and expressions carry the bg placeholder, so the query later fills in the
 * template's prefix.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Builds a list view of a row class from its table (Table) and the [Field] attributes of
    /// its properties. A class with no [Field] at all shows every column.
    /// </summary>
    public class QueryViewBuilder
    {
        private readonly Table table;
        private readonly List<Field> fields;

        public QueryViewBuilder(ApplicationEnvironmentCore environment, OrmEntityRowCore row)
        {
            Environment = environment;
            RowType = row.GetType();
            // The list reads the table by SQL of its own, so the table is made here when missing.
            table = environment?.Database?.EnsureTable(RowType) ?? new Table(RowType);

            // Decided once for all columns: if any property has [Field], columns without one are
            // not default columns; if none has, every column is.
            bool hasAttributes = table.Fields.Any(item => item.Property.GetCustomAttribute<Field>(true) != null);
            fields = table.Fields.Select(item =>
            {
                var attribute = item.Property.GetCustomAttribute<Field>(true);
                // A column without [Field] gets its type from its property type, and hasAttributes
                // decides whether it is a default column.
                var field = attribute ?? new Field(item.Name) { Type = GetFieldType(item.Type), IsDefaultColumn = !hasAttributes };
                // The name always comes from the table column and overrides any name the attribute
                // set.
                field.Name = item.Name;
                // A missing caption falls back to the column name.
                if (string.IsNullOrEmpty(field.Caption)) field.Caption = item.Name;
                // The key and identity flags are added with |=, so options already set by the
                // attribute stay.
                if (item.IsKey) field.Options |= QueryFieldOptions.IsKey;
                if (item.IsIdentity) field.Options |= QueryFieldOptions.IsAutoIncrement;
                return field;
            }).ToList();
        }

        public ApplicationEnvironmentCore Environment { get; }

        public Type RowType { get; }

        public string GetTableName() => table.Name;

        public string GetViewMainTableName() => table.Name;

        public string GetQueryId() => table.Name;

        /// <summary>
        /// The table, under the alias table&lt;&lt;bg&gt;&gt; when the template uses a prefix.
        /// </summary>
        public string GetFromExpression(bool usePrefix) =>
            usePrefix ? table.Name + " " + table.Name + TemplateField.BgPlaceholder : table.Name;

        /// <summary>
        /// A view built from one table has no grouping.
        /// </summary>
        public string GetGroupExpression(bool usePrefix) => "";

        public IEnumerable<Field> GetQueryFields() => fields;

        /// <summary>
        /// Returns a new list each time, so changing it leaves the builder's own field list as it
        /// is.
        /// </summary>
        public IEnumerable<Field> GetDefaultColumns() => fields.Where(item => item.IsDefaultColumn).ToList();

        public IEnumerable<Field> GetDefaultSortColumns() =>
            fields.Where(item => item.SortIndex >= 0).OrderBy(item => item.SortIndex).ToList();

        public object GetKeyField()
        {
            // The identity column wins over the first key column; with neither there is no key
            // field and null is returned.
            var key = table.IdentityField ?? table.KeyFields.FirstOrDefault();
            if (key == null) return null;
            var field = fields.First(item => item.Name == key.Name);
            // The key is the upper-case column name plus the bg placeholder, and the expression
            // uses the alias that GetFromExpression(true) writes. For table ORDERS and column Id,
            // that is key "ID"+bg and expression "ORDERS"+bg+".Id".
            return new KeyObject(null, key.Name.ToUpperInvariant() + TemplateField.BgPlaceholder,
                table.Name + TemplateField.BgPlaceholder + "." + key.Name, field.Caption, field.Type, field.Width);
        }

        public TemplateField GetSearchKeyField()
        {
            // Only the first field marked IsSearchKey counts; null when no field is marked.
            var field = fields.FirstOrDefault(item => item.IsSearchKey);
            if (field == null) return null;
            return new TemplateField(null, field.Name.ToUpperInvariant() + TemplateField.BgPlaceholder,
                table.Name + TemplateField.BgPlaceholder + "." + field.Name, field.Caption, field.Type, field.Width, field.Options);
        }

        public string GetSystemGuid() => GetGuid("view");

        public string GetSystemPickerGuid() => GetGuid("picker");

        public string GetSystemFilterGuid() => GetGuid("filter");

        public QueryExecuteType GetExecuteType() => QueryExecuteType.Query;

        public LoadRecordsType GetLoadRecordsOrder() => LoadRecordsType.Asynchronously;

        public bool GetIsQuickFilterHidden() => false;

        /// <summary>
        /// The same GUID for the same row class every time.
        /// </summary>
        private string GetGuid(string kind)
        {
            // MD5's 16 bytes fill a Guid exactly. Hashing the full type name with the kind gives
            // distinct but repeatable values for a class's view, picker and filter, written
            // upper-case with dashes.
            using (var md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(RowType.FullName + ":" + kind))).ToString("D").ToUpperInvariant();
        }

        private static QueryFieldType GetFieldType(Type type)
        {
            // A Nullable type maps like its underlying type, so int? gives Integer.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(bool)) return QueryFieldType.Boolean;
            if (type == typeof(DateTime)) return QueryFieldType.DateTime;
            if (type == typeof(decimal)) return QueryFieldType.Decimal;
            if (type == typeof(double) || type == typeof(float)) return QueryFieldType.Double;
            // bool, double and float are primitive too but are checked earlier, so this catches
            // the other primitives, such as int, long, byte and char, and enums.
            if (type.IsPrimitive || type.IsEnum) return QueryFieldType.Integer;
            // Text is the default type (0), the one quick search looks in.
            return QueryFieldType.Default;
        }
    }
}
