using System;
using System.Globalization;

namespace SolsaVex
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Converts a UTC date-time to the unix construct encoding of milliseconds since 1/1/1970.
        /// </summary>
        public static long ToUnixTicks(DateTime dateTime)
        {
            // UnixDateStart has Kind Unspecified, so Kind is ignored and a local time is treated
            // as UTC.
            var diff = dateTime - UnixDateStart;
            // The cast truncates toward zero: 1.9 ms gives 1, -1.9 ms gives -1.
            return (long)diff.TotalMilliseconds;
        }

        public static string ToUnixTicks(DateTime? dateTime)
        {
            // Null gives an empty string rather than a number.
            return !dateTime.HasValue ? string.Empty : ToUnixTicks(dateTime.Value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a unix date-time (milliseconds since 1/1/1970) to a UTC DateTime.
        /// </summary>
        public static DateTime FromUnixTicks(long millis)
        {
            // The result has Kind Unspecified.
            return UnixDateStart.AddMilliseconds(millis);
        }

        private static readonly DateTime UnixDateStart = new DateTime(1970, 1, 1);
    }
}
