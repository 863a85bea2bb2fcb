using System;
using Newtonsoft.Json;

namespace SolsaVex
{
    /// <summary>
    /// Time is read and written as text through StringDateTimeConverter; only hour and minute
    /// matter.
    /// </summary>
    public class BellSchedule
    {
        /// <summary>
        ///   Hour and minute of the bell
        /// </summary>
        [JsonConverter(typeof(StringDateTimeConverter))]
        public DateTime Time { get; set; }

        /// <summary>
        ///   Duration of the bell
        /// </summary>
        public int Duration { get; set; }

        /// <summary>
        ///   Days on which the bell is active
        /// </summary>
        public int Days { get; set; }
    }
}
