/*
 * Stores the string, bool and int properties of a settings object through ParametersStorage, one
 * entry per property, under a group named after the object's runtime class. It also copies
 * ITraderParameters values between two objects. Load and Save both use GetProperties, so they
 * always handle the same set of properties. Values are written and parsed in the invariant
 * culture, so a saved value reads back the same under any machine locale.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// Keeps the settings of a customs system connection among the program's parameters: one
    /// parameter per property, grouped by the settings class, for all users.
    /// </summary>
    internal static class TraderParametersStorage
    {
        private const string AllUsers = "";

        /// <summary>
        /// Only public, readable and writable instance properties count, and only those declared on
        /// TraderParameters or a subclass of it, so members of unrelated base classes are left
        /// alone. Properties of any type other than string, bool or int are skipped.
        /// </summary>
        private static PropertyInfo[] GetProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(item => typeof(TraderParameters).IsAssignableFrom(item.DeclaringType) && item.CanRead && item.CanWrite && (item.PropertyType == typeof(string) || item.PropertyType == typeof(bool) || item.PropertyType == typeof(int)))
                .ToArray();
        }

        public static void Load(object parameters)
        {
            // The group is the runtime class name, so two settings classes with the same property
            // name keep separate values.
            var group = parameters.GetType().Name;
            foreach (var property in GetProperties(parameters.GetType()))
            {
                var text = ParametersStorage.Read(MuitineApplication.Environment, AllUsers, group, property.Name);
                // Nothing stored yet keeps the property's current value, so the defaults the
                // object was built with survive a first Load.
                if (text == null)
                    continue;
                // Text such as "True" becomes a bool and "42" becomes an int; text that cannot
                // convert to the property type makes ChangeType throw, and properties after it
                // stay unloaded.
                property.SetValue(parameters, Convert.ChangeType(text, property.PropertyType, CultureInfo.InvariantCulture), null);
            }
        }

        public static void Save(object parameters)
        {
            var group = parameters.GetType().Name;
            foreach (var property in GetProperties(parameters.GetType()))
            {
                var value = property.GetValue(parameters, null);
                // A null string value is written as an empty string, so after a Save/Load round
                // trip the property reads back "" rather than null.
                ParametersStorage.Write(MuitineApplication.Environment, AllUsers, group, property.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Copies the ITraderParameters values.
        /// </summary>
        public static void Copy(ITraderParameters source, ITraderParameters target)
        {
            // Reflection on the interface type returns only the properties declared on
            // ITraderParameters itself, not those of interfaces it inherits; every one of them is
            // read from source and set on target.
            foreach (var property in typeof(ITraderParameters).GetProperties())
                property.SetValue(target, property.GetValue(source, null), null);
        }
    }
}
