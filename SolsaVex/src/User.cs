/*
 * User record sent to and read from the device as JSON, with credentials, Fingers bytes and time
 * zone numbers.
 */
using System.Collections.Generic;

namespace SolsaVex
{
    public class User
    {
        public int Pin { get; set; }
        public string Name { get; set; }
        public int Role { get; set; }
        public int Card { get; set; }
        public int Password { get; set; }
        public List<byte[]> Fingers { get; set; }
        
        /// <summary>
        /// Three time zone slots, matching the tz1 to tz3 values that SetUserTimeZone sends.
        /// </summary>
        public int TimeZone1 { get; set; }
        public int TimeZone2 { get; set; }
        public int TimeZone3 { get; set; }
    }
}
