using Fendezo.Klevas.Core.Attributes;
using System;
using System.Reflection;

namespace Fendezo.Klevas.Core.Orm
{
    public static class OrmUtilities
    {
        /// <summary>
        /// The row class's [Record] attribute; a class without one (or no class) gets the defaults.
        /// </summary>
        public static RecordAttribute GetRecordAttribute(Type type) =>
            type?.GetCustomAttribute<RecordAttribute>(true) ?? new RecordAttribute();
    }
}
