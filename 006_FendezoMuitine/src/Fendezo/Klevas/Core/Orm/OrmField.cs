using System;
using System.Reflection;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// One column of an Table: a public read/write property of a simple type, or a document item
    /// property whose Value (ValueProperty) is of a simple type.
    /// </summary>
    public class OrmField
    {
        public OrmField(PropertyInfo property, bool isKey, bool isIdentity) : this(property, null, isKey, isIdentity)
        {
        }

        public OrmField(PropertyInfo property, PropertyInfo valueProperty, bool isKey, bool isIdentity)
        {
            Property = property;
            ValueProperty = valueProperty;
            Name = property.Name;
            IsKey = isKey;
            IsIdentity = isIdentity;
        }

        public string Name { get; }

        public PropertyInfo Property { get; }

        /// <summary>
        /// The item's Value property when the column is kept in a document item; null otherwise.
        /// </summary>
        public PropertyInfo ValueProperty { get; }

        public Type Type => ValueProperty?.PropertyType ?? Property.PropertyType;

        public bool IsKey { get; }

        /// <summary>
        /// The value is made by the database (AUTO_INCREMENT).
        /// </summary>
        public bool IsIdentity { get; }

        public object GetValue(object row)
        {
            if (ValueProperty == null)
                return Property.GetValue(row, null);
            var item = Property.GetValue(row, null);
            return item == null ? null : ValueProperty.GetValue(item, null);
        }

        public void SetValue(object row, object value)
        {
            if (ValueProperty == null)
            {
                Property.SetValue(row, Table.ConvertValue(value, Type), null);
                return;
            }
            var item = Property.GetValue(row, null);
            if (item != null)
                ValueProperty.SetValue(item, Table.ConvertValue(value, Type), null);
        }
    }
}
