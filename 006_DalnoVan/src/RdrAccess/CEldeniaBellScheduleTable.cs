namespace DalnoVan.RdrAccess
{
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;

    public class CEldeniaBellScheduleTable : CEldeniaCmdData
    {
        protected ELDENIA_BELL_SCHEDULE_TABLE s;

        /// <summary>
        /// Checks each of the 100 bell entries in turn, passing its minute, hour and duration to
        /// the Rdrdef checks.
        /// </summary>
        public void Verify()
        {
            int i = 0;
            do
            {
                ELDENIA_BELL_SCHEDULE_ELEMENT element = this.s.bell[i];
                Rdrdef.ne(element.min);
                Rdrdef.nf(element.hour);
                Rdrdef.nk(element.dur);
                i++;
            }
            while (i < 100);
        }
    }
}
