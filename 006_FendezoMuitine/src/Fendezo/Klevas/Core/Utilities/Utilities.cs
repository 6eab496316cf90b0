using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text;
using Microsoft.Win32;

namespace Fendezo.Klevas.Core.Utilities
{
    public static class Utilities
    {
        /// <summary>
        /// True when the value equals one of the list's items.
        /// </summary>
        public static bool InList<T>(this T value, params T[] list)
        {
            return list != null && list.Contains(value);
        }

        /// <summary>
        /// The part of the text from startIndex, at most length characters long; the part that
        /// lies outside the text is left out, so a null or short text gives "" instead of an error.
        /// </summary>
        public static string SubstringOrEmpty(this string text, int startIndex, int length)
        {
            if (string.IsNullOrEmpty(text) || startIndex >= text.Length || length <= 0)
                return "";
            if (startIndex < 0) startIndex = 0;
            return text.Substring(startIndex, Math.Min(length, text.Length - startIndex));
        }

        /// <summary>
        /// The value as T, or null when it is not one.
        /// </summary>
        public static T As<T>(this object value) where T : class
        {
            return value as T;
        }

        /// <summary>
        /// True when the value equals one of the list's items.
        /// </summary>
        public static bool InList<T>(this T value, IEnumerable<T> list)
        {
            return list != null && list.Contains(value);
        }

        /// <summary>
        /// True when the value equals one of the given values.
        /// </summary>
        public static bool In<T>(this T value, params T[] list)
        {
            return InList(value, list);
        }

        /// <summary>
        /// True when the value equals one of the items; an enumeration value also equals the
        /// number it stands for.
        /// </summary>
        public static bool InList(this object value, params object[] list)
        {
            return list != null && list.Any(item => AreEqual(value, item));
        }

        private static bool AreEqual(object value, object item)
        {
            if (Equals(value, item)) return true;
            if (value == null || item == null) return false;
            if ((value is Enum || item is Enum) && IsIntegral(value) && IsIntegral(item))
                return Convert.ToInt64(value) == Convert.ToInt64(item);
            return false;
        }

        private static bool IsIntegral(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The exception's message followed by those of its inner exceptions, down to the given
        /// number of levels below it.
        /// </summary>
        public static string GetDisplayMessage(Exception exception, int innerLevels = int.MaxValue)
        {
            if (exception == null) return "";

            var aggregate = exception as AggregateException;
            if (aggregate != null && aggregate.InnerExceptions.Count == 1) exception = aggregate.InnerException;

            var text = new StringBuilder(exception.Message);
            var inner = exception.InnerException;
            for (int level = 0; inner != null && level < innerLevels; level++)
            {
                if (!text.ToString().Contains(inner.Message)) text.Append(Environment.NewLine).Append(inner.Message);
                inner = inner.InnerException;
            }
            return text.ToString();
        }

        /// <summary>
        /// The type of the full name, looked for in every loaded assembly; null when none has it.
        /// </summary>
        public static Type GetTypeFromName(string typeName)
        {
            if (String.IsNullOrEmpty(typeName)) return null;

            var type = Type.GetType(typeName);
            if (type != null) return type;

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null) return type;
            }
            return null;
        }

        /// <summary>
        /// True when the date lies between from and to; inclusive counts both ends in.
        /// </summary>
        public static bool DateIsInInterval(DateTime date, DateTime from, DateTime to, bool inclusive)
        {
            return inclusive ? date >= from && date <= to : date > from && date < to;
        }

        public static bool IsEmailValid(string email)
        {
            if (String.IsNullOrWhiteSpace(email)) return false;
            try
            {
                return new MailAddress(email.Trim()).Address == email.Trim();
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// True when Adobe Reader's PDF viewer is registered on this machine.
        /// </summary>
        public static bool IsAcrobatReaderInstalled()
        {
            using (var key = Registry.ClassesRoot.OpenSubKey("AcroPDF.PDF"))
            {
                return key != null;
            }
        }
    }
}
