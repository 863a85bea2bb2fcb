using System;

namespace SolsaVex
{
    public class TimeZoneItem
    {
        /// <summary>
        /// Each instance gets its own arrays, so items never share day slots.
        /// </summary>
        public TimeZoneItem()
        {
            Index = 1;
            // Create empty restriction arrays for Sunday to Saturday.
            Start = new TimeSpan[7];
            // TimeSpan is a value type, so empty slots hold TimeSpan.Zero, not null; index 0 is
            // Sunday.
            Stop = new TimeSpan[7];
        }
        /// <summary>
        ///   Time zone index.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        ///   Seven start times, one for each day of the week. The null time means no restrictions on that day.
        /// </summary>
        public TimeSpan[] Start { get; set; }

        /// <summary>
        ///   Seven end times, one for each day of the week. The null time means no restrictions on that day.
        /// </summary>
        public TimeSpan[] Stop { get; set; }
    }
}
