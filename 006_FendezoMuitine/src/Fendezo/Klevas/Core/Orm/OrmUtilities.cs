using Fendezo.Klevas.Core.Attributes;
using System;
using System.Reflection;

namespace Fendezo.Klevas.Core.Orm
{
    public static class OrmUtilities
    {
        /// <summary>
        /// The property's attribute of type T (inherited ones included), or null.
        /// </summary>
        public static T GetAttribute<T>(this PropertyInfo property) where T : class
        {
            foreach (var attribute in property.GetCustomAttributes(true))
            {
                if (attribute is T found) return found;
            }
            return null;
        }

        /// <summary>
        /// The row class's [Record] attribute; a class without one (or no class) gets the defaults.
        /// </summary>
        public static RecordAttribute GetRecordAttribute(Type type) =>
            type?.GetCustomAttribute<RecordAttribute>(true) ?? new RecordAttribute();
    }
}
