/*
 * Packs a bell schedule table into command bytes. The constructor fixes the payload length at four
 * bytes per bell. ToBinary resets the base cursor with Init and then writes each bell's fields in
 * table order. Verify passes the minute, hour and duration of each entry to the Rdrdef range
 * checks.
 */
namespace DalnoVan.RdrAccess
{
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;

    public class CEldeniaBellScheduleTable : CEldeniaCmdData
    {
        protected ELDENIA_BELL_SCHEDULE_TABLE s;

        /// <summary>
        /// The length depends only on the item count, so even a null table reports the full payload
        /// size.
        /// </summary>
        public CEldeniaBellScheduleTable(ELDENIA_BELL_SCHEDULE_TABLE _s)
            : base(4 * ELDENIA_BELL_SCHEDULE_TABLE.ELDENIA_NUM_BELL_SCHEDULE_ITEMS)
        {
            this.s = _s;
        }

        /// <summary>
        /// 100 bells x (minute, hour, duration, days of week): 400 bytes.
        /// </summary>
        public override unsafe int ToBinary(byte* b)
        {
            this.Init(b);
            if (this.s == null)
            {
                // A null table is written as zeros for the whole length, so the byte count still
                // equals GetLen.
                this.Skip(this.len);
                return 1;
            }
            for (int i = 0; i < ELDENIA_BELL_SCHEDULE_TABLE.ELDENIA_NUM_BELL_SCHEDULE_ITEMS; i++)
            {
                ELDENIA_BELL_SCHEDULE_ELEMENT element = this.s.bell[i];
                // Each bell's group is written in the order minute, hour, duration, then the
                // day-of-week mask.
                this.Put(element.min);
                this.Put(element.hour);
                this.Put(element.dur);
                this.Put(element.dowMask);
            }
            return 1;
        }

        /// <summary>
        /// Checks each of the 100 bell entries in turn, passing its minute, hour and duration to
        /// the Rdrdef checks.
        /// </summary>
        public override void Verify()
        {
            int i = 0;
            do
            {
                ELDENIA_BELL_SCHEDULE_ELEMENT element = this.s.bell[i];
                Rdrdef.VerifyBellMinute(element.min);
                Rdrdef.VerifyBellHour(element.hour);
                Rdrdef.VerifyBellDuration(element.dur);
                i++;
            }
            while (i < ELDENIA_BELL_SCHEDULE_TABLE.ELDENIA_NUM_BELL_SCHEDULE_ITEMS);
        }
    }
}
