/*
 * Menu entry that pairs an Action code with integer-keyed text items, sent as JSON.
 */
using System.Collections.Generic;

namespace SolsaVex
{
    public class PunchMenuItem
    {
        public int Action { get; set; }
        public Dictionary<int, string> Items { get; set; }
    }
}
