using Fendezo.Framework.Core.Application;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.Cmr;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fendezo.Muitine.Customs.Smgs
{
    /// <summary>
    /// Copies the items of a document part to and from an archive row whose columns are named after
    /// them: an item's own name when it begins with its group's name (S06Z.S06Z0 is S06Z0), else
    /// "group_item" (S01P.Title1 is S01P_Title1).
    /// </summary>
    public static class DocumentRowMapper
    {
        /// <summary>
        /// The stored items below the group (worked-out items are left out), by column name.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, IDocumentItem>> GetColumns(DocumentGroup group)
        {
            foreach (var property in group.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || property.Name == nameof(DocumentGroup.Parent) || property.Name == nameof(DocumentGroup.Document))
                    continue;
                var value = property.GetValue(group, null);
                if (value is IDocumentItem item)
                {
                    if (!IsComputed(item))
                        yield return new KeyValuePair<string, IDocumentItem>(property.Name, item);
                }
                else if (value is DocumentGroup child && child.Parent == group)
                {
                    foreach (var pair in GetColumns(child))
                    {
                        bool prefixed = !pair.Key.StartsWith(property.Name, StringComparison.OrdinalIgnoreCase);
                        yield return new KeyValuePair<string, IDocumentItem>(prefixed ? property.Name + "_" + pair.Key : pair.Key, pair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the group's items into the row's columns of the same names.
        /// </summary>
        public static void CopyToRow(DocumentGroup group, object row)
        {
            foreach (var pair in GetColumns(group))
            {
                var column = GetColumn(row, pair.Key);
                if (column == null || !column.CanWrite)
                    continue;
                column.SetValue(row, ConvertTo(pair.Value.ValueObject, column.PropertyType), null);
            }
            foreach (var pair in GetGroupColumns(group, row))
                pair.Value.SetValue(row, JsonConvert.SerializeObject(GetColumns(pair.Key).ToDictionary(item => item.Key, item => item.Value.ValueObject)), null);
        }

        /// <summary>
        /// Reads the group's items from the row's columns of the same names.
        /// </summary>
        public static void CopyFromRow(object row, DocumentGroup group)
        {
            foreach (var pair in GetGroupColumns(group, row))
            {
                var text = pair.Value.GetValue(row, null) as string;
                var values = string.IsNullOrEmpty(text) ? null : JsonConvert.DeserializeObject<Dictionary<string, object>>(text);
                foreach (var item in GetColumns(pair.Key))
                    if (values != null && values.TryGetValue(item.Key, out var value))
                        item.Value.ValueObject = value;
            }
            foreach (var pair in GetColumns(group))
            {
                var column = GetColumn(row, pair.Key);
                if (column == null)
                    continue;
                pair.Value.ValueObject = column.GetValue(row, null);
            }
        }

        /// <summary>
        /// Copies the items of a group into the same items of another group of its class.
        /// </summary>
        public static void CopyGroup(DocumentGroup from, DocumentGroup to)
        {
            var values = GetColumns(from).ToDictionary(pair => pair.Key, pair => pair.Value.ValueObject);
            foreach (var pair in GetColumns(to))
                if (values.TryGetValue(pair.Key, out var value))
                    pair.Value.ValueObject = value;
            foreach (var property in GetKinds(from))
                property.SetValue(to, property.GetValue(from));
        }

        /// <summary>
        /// The kinds a group holds beside its items (the blank of a CMR or TIR, which its form
        /// is chosen by).
        /// </summary>
        public static IEnumerable<PropertyInfo> GetKinds(DocumentGroup group)
        {
            return group.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(property => property.PropertyType.IsEnum && property.CanWrite);
        }

        /// <summary>
        /// The archive row with the key, or null.
        /// </summary>
        public static TRow Read<TRow>(ApplicationEnvironmentCore environment, object identity) where TRow : OrmEntityRowCore, new()
        {
            return new OrmEntityRow().GetRecordByIdentity<TRow>(environment, identity);
        }

        /// <summary>
        /// The goods rows of a document (keyColumn = key), in the order of lineColumn.
        /// </summary>
        public static OrmEntity<TRow> ReadGoods<TRow>(ApplicationEnvironmentCore environment, string keyColumn, object key, string lineColumn) where TRow : OrmEntityRowCore, new()
        {
            return new OrmEntityRow().GetList<TRow>(environment, new Expression().Eq(keyColumn, key).Order(lineColumn));
        }

        /// <summary>
        /// The non-empty texts, trimmed and joined by spaces (the "full" columns of the archive lists).
        /// </summary>
        public static string JoinText(params string[] texts)
        {
            return string.Join(" ", texts.Where(text => !string.IsNullOrWhiteSpace(text)).Select(text => text.Trim()));
        }

        /// <summary>
        /// The groups below the group that the row keeps whole in a text column of their name
        /// (a company's boxes: its items as JSON), with that column.
        /// </summary>
        private static IEnumerable<KeyValuePair<DocumentGroup, PropertyInfo>> GetGroupColumns(DocumentGroup group, object row)
        {
            foreach (var property in group.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || property.Name == nameof(DocumentGroup.Parent) || property.Name == nameof(DocumentGroup.Document))
                    continue;
                var column = GetColumn(row, property.Name);
                if (column != null && column.PropertyType == typeof(string) && property.GetValue(group, null) is CompanyData child && child.Parent == group)
                    yield return new KeyValuePair<DocumentGroup, PropertyInfo>(child, column);
            }
        }

        private static PropertyInfo GetColumn(object row, string name)
        {
            return row.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        private static bool IsComputed(IDocumentItem item)
        {
            var type = item.GetType();
            while (type != null)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(ComputedDocumentItem<>))
                    return true;
                type = type.BaseType;
            }
            return false;
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (target == typeof(string))
                return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
