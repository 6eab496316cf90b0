using System;
using System.Reflection;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// One column of an Table: a public read/write property of a simple type.
    /// </summary>
    public class OrmField
    {
        public OrmField(PropertyInfo property, bool isKey, bool isIdentity)
        {
            Property = property;
            Name = property.Name;
            IsKey = isKey;
            IsIdentity = isIdentity;
        }

        public string Name { get; }

        public PropertyInfo Property { get; }

        public Type Type => Property.PropertyType;

        public bool IsKey { get; }

        /// <summary>
        /// The value is made by the database (AUTO_INCREMENT).
        /// </summary>
        public bool IsIdentity { get; }

        public object GetValue(object row) => Property.GetValue(row, null);

        public void SetValue(object row, object value) => Property.SetValue(row, Table.ConvertValue(value, Type), null);
    }
}
