using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// The table behind a row class. The table is named after the class ([Table] can rename it),
    /// its columns are the class's public read/write properties of simple types ([NotMapped]
    /// leaves one out). The key is the [Key] properties, else a property named Id; an int or long
    /// Id is the identity (AUTO_INCREMENT).
    /// </summary>
    public class Table
    {
        public Table(Type rowType)
        {
            RowType = rowType;
            Name = rowType.GetCustomAttribute<TableAttribute>(true)?.Name ?? rowType.Name;
            Caption = rowType.GetCustomAttribute<DisplayNameAttribute>(true)?.DisplayName ?? Name;

            // A redeclared property counts once, as its most derived declaration.
            var properties = rowType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .GroupBy(item => item.Name, StringComparer.OrdinalIgnoreCase).Select(group => group.First())
                .Where(item => item.CanRead && item.CanWrite && item.GetIndexParameters().Length == 0
                    && item.GetSetMethod() != null
                    && !IsFrameworkProperty(item)
                    && item.GetCustomAttribute<NotMappedAttribute>(true) == null
                    && IsSimpleType(item.PropertyType))
                .ToList();

            // Document items (DocumentItemBase<T> of a simple T) kept in get-only properties are
            // columns too, read and written through the item's Value.
            var itemValueProperties = new Dictionary<PropertyInfo, PropertyInfo>();
            foreach (var item in rowType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .GroupBy(item => item.Name, StringComparer.OrdinalIgnoreCase).Select(group => group.First()))
            {
                if (!item.CanRead || item.GetIndexParameters().Length != 0
                    || properties.Any(property => string.Equals(property.Name, item.Name, StringComparison.OrdinalIgnoreCase))
                    || IsFrameworkProperty(item) || item.GetCustomAttribute<NotMappedAttribute>(true) != null)
                    continue;
                var valueProperty = GetItemValueProperty(item.PropertyType);
                if (valueProperty == null)
                    continue;
                properties.Add(item);
                itemValueProperties[item] = valueProperty;
            }

            var keys = properties.Where(item => item.GetCustomAttribute<KeyAttribute>(true) != null).ToList();
            if (keys.Count == 0)
                keys = properties.Where(item => string.Equals(item.Name, "Id", StringComparison.OrdinalIgnoreCase)).ToList();

            foreach (var property in properties)
            {
                bool isKey = keys.Contains(property);
                var generated = property.GetCustomAttribute<DatabaseGeneratedAttribute>(true);
                bool isIdentity = isKey && keys.Count == 1
                    && (generated != null ? generated.DatabaseGeneratedOption == DatabaseGeneratedOption.Identity
                        : string.Equals(property.Name, "Id", StringComparison.OrdinalIgnoreCase)
                            && (property.PropertyType == typeof(int) || property.PropertyType == typeof(long)));
                PropertyInfo itemValueProperty;
                itemValueProperties.TryGetValue(property, out itemValueProperty);
                Fields.Add(new OrmField(property, itemValueProperty, isKey, isIdentity && itemValueProperty == null));
            }
        }

        public Type RowType { get; }

        public string Name { get; }

        /// <summary>
        /// The text key of the table's caption ([DisplayName]); the table name without one.
        /// </summary>
        public string Caption { get; }

        public List<OrmField> Fields { get; } = new List<OrmField>();

        public IEnumerable<OrmField> KeyFields => Fields.Where(item => item.IsKey);

        public OrmField IdentityField => Fields.FirstOrDefault(item => item.IsIdentity);

        public OrmField GetField(string name) =>
            Fields.FirstOrDefault(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The row's own bookkeeping (IsNew, IsChanged, ...), also where a row class redeclares it.
        /// </summary>
        static bool IsFrameworkProperty(PropertyInfo property)
        {
            var declaringType = property.DeclaringType;
            return declaringType == typeof(OrmEntityRowCore) || declaringType == typeof(ConnectionData)
                || declaringType.FullName == "Fendezo.Muitine.Core.Orm.OrmEntityRow"
                || typeof(OrmEntityRowCore).GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance) != null;
        }

        /// <summary>
        /// The Value property of a document item type (DocumentItemBase<T>) of a simple T; null for
        /// any other type.
        /// </summary>
        static PropertyInfo GetItemValueProperty(Type type)
        {
            bool isItem = false;
            for (var baseType = type; baseType != null && baseType != typeof(object); baseType = baseType.BaseType)
            {
                if (baseType.IsGenericType && baseType.GetGenericTypeDefinition().Name == "DocumentItemBase`1")
                {
                    isItem = true;
                    break;
                }
            }
            if (!isItem)
                return null;
            var valueProperty = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(item => item.Name == "Value" && item.GetIndexParameters().Length == 0)
                .OrderByDescending(item => InheritanceDepth(item.DeclaringType))
                .FirstOrDefault();
            if (valueProperty == null || !valueProperty.CanRead || !valueProperty.CanWrite || !IsSimpleType(valueProperty.PropertyType))
                return null;
            return valueProperty;
        }

        static int InheritanceDepth(Type type)
        {
            int depth = 0;
            for (var baseType = type; baseType != null; baseType = baseType.BaseType)
                depth++;
            return depth;
        }

        public static bool IsSimpleType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(byte[]) || type == typeof(TimeSpan);
        }

        /// <summary>
        /// Turns a value read from the database into the property's type.
        /// </summary>
        public static object ConvertValue(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;

            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            if (target == typeof(Guid))
                return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString());
            if (target == typeof(bool) && value is string text)
                return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (target == typeof(TimeSpan))
                return value is DateTime dateTime ? dateTime.TimeOfDay : TimeSpan.Parse(value.ToString(), CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
