using System;
using System.Globalization;
using Fendezo.Framework.Core.Application;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// A kept setting: read from the database the first time it is asked for (its default when
    /// none is kept), written back when it changes.
    /// </summary>
    public class ParameterEngineCore<T>
    {
        private T value;
        private bool isLoaded;

        /// <param name="userCode">The application user the value belongs to; empty means the
        /// connected user.</param>
        /// <param name="group">The group the name is unique in (a module's key, a form's name).</param>
        public ParameterEngineCore(ApplicationEnvironmentCore environment, string name, T defaultValue, string userCode, string group)
        {
            Environment = environment;
            Name = name;
            DefaultValue = defaultValue;
            UserCode = userCode;
            Group = group;
        }

        public ApplicationEnvironmentCore Environment { get; private set; }

        public string Name { get; private set; }

        public string Group { get; private set; }

        public string UserCode { get; private set; }

        public T DefaultValue { get; private set; }

        /// <summary>
        /// Read: each user keeps an own value; otherwise one value for all.
        /// </summary>
        public ParameterAccessType AccessType { get; set; } = ParameterAccessType.Read;

        public event EventHandler ValueChanged;

        public T Value
        {
            get
            {
                if (!isLoaded) Load();
                return value;
            }
            set
            {
                if (!isLoaded) Load();
                if (Equals(this.value, value)) return;

                this.value = value;
                isLoaded = true;
                ParametersStorage.Write(Environment, GetStorageUser(), Group, Name, ToText(value));
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads the kept value again.
        /// </summary>
        public void Load()
        {
            var text = ParametersStorage.Read(Environment, GetStorageUser(), Group, Name);
            value = text == null ? DefaultValue : FromText(text);
            isLoaded = true;
        }

        private string GetStorageUser()
        {
            if (AccessType != ParameterAccessType.Read) return "";
            return String.IsNullOrEmpty(UserCode) ? (Environment?.UserName ?? "") : UserCode;
        }

        private static string ToText(T value)
        {
            object item = value;
            if (item == null) return null;
            if (item is DateTime) return ((DateTime)item).ToString("o", CultureInfo.InvariantCulture);
            var formattable = item as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : item.ToString();
        }

        private static T FromText(string text)
        {
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type == typeof(string)) return (T)(object)text;
            if (type.IsEnum) return (T)Enum.Parse(type, text);
            if (type == typeof(DateTime)) return (T)(object)DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        public static implicit operator T(ParameterEngineCore<T> parameter)
        {
            return parameter == null ? default(T) : parameter.Value;
        }
    }
}
