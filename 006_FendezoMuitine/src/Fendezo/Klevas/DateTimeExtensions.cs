using System;

namespace Fendezo.Klevas
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// True for a date never set (the default value).
        /// </summary>
        public static bool IsEmpty(this DateTime value)
        {
            return value == default(DateTime);
        }

        /// <summary>
        /// The day of the date at the time of day written as "HH:mm" (or "HH:mm:ss"); an empty or
        /// unreadable time gives the start of the day.
        /// </summary>
        public static DateTime MergeDateAndTime(this DateTime date, string time)
        {
            TimeSpan timeOfDay;
            if (!string.IsNullOrWhiteSpace(time) && TimeSpan.TryParse(time.Trim(), System.Globalization.CultureInfo.InvariantCulture, out timeOfDay))
                return date.Date + timeOfDay;
            return date.Date;
        }

        /// <summary>
        /// True for no date or a date never set.
        /// </summary>
        public static bool IsEmpty(this DateTime? value)
        {
            return value == null || value.Value == default(DateTime);
        }
    }
}
