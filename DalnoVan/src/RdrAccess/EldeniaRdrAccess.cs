/*
 * Defines managed classes that hold a reader's data: user records and extended user data,
 * messages, times and dates, time zone and holiday tables, bell schedules, status flags, reader
 * information and setup settings. Classes with nested objects or arrays create them in their
 * constructors (ELDENIA_EXT_SETUP_DATA does this in Init), so those members start non-null. Clone
 * methods build new nested objects rather than sharing them, and IsEquivalentTo methods compare
 * field by field and stop at the first difference. ELDENIA_UDF, ELDENIA_READER_INFO,
 * ELDENIA_SETUP_DATA and ELDENIA_EXT_SETUP_DATA each take a native buffer from Module1.@new that
 * only their Dispose hands to Module1.delete. The integer constants record fixed lengths and
 * counts.
 */
namespace DalnoVan.RdrAccess {
    using System.Xml.Serialization;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// Views one 24-byte native block three ways: six 4-byte slots, twelve 2-byte words or 24
    /// single bytes. All three views overlap the same storage, so SetLong(1, x) also changes words
    /// 2 and 3 and bytes 4 to 7.
    /// </summary>
    public class ELDENIA_UDF {
        
        /// <summary>
        /// Points at a 24-byte native block that this object owns. It is freed only by Dispose, so
        /// the pointer must not be read after Dispose.
        /// </summary>
        public unsafe byte* pData;

        /// <summary>
        /// The accessors do not read this constant. Their limits 5, 11 and 23 are written as
        /// literals and equal 24/4 - 1, 24/2 - 1 and 24 - 1, so a change here needs matching
        /// changes there.
        /// </summary>
        public const int ELDENIA_LEN_USER_DATA = 24 ;
        
        /// <summary>
        /// Allocates the 24-byte block and zeroes it byte by byte, so every Get before a Set
        /// returns 0.
        /// </summary>
        public unsafe ELDENIA_UDF() {
            int index;
            // Only the pointer is kept. The loop below then clears every byte, so nothing depends
            // on what the allocation held.
            void* buffer = Module1.@new((uint)ELDENIA_LEN_USER_DATA);
			this.pData = ((byte*)buffer);
            index = 0;
            // The do-while runs its body before testing, which is fine because the length is a
            // nonzero constant. Bytes 0 through 23 are cleared.
            do {
				*((sbyte*)((byte*)buffer + index)) = 0;
                index = (index + 1);
            }
            while ((index < ELDENIA_LEN_USER_DATA));
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetLong(int value, int offset) {
            bool setLong = false;
            // offset counts 4-byte slots, not bytes, and offset << 2 gives the byte position: slot
            // 3 writes bytes 12 to 15. An offset outside 0..5 writes nothing and returns false, so
            // only the return value shows the rejection.
            if (((offset >= 0) && (offset <= 5))) {
                *((int*)(pData + (offset << 2))) = value;
                setLong = true;
            }
            return setLong;
        }

        /// <summary>
        /// An out-of-range offset does not fail. It reads slot 0 instead, so callers cannot tell a
        /// bad offset from a real value in slot 0.
        /// </summary>
        public unsafe int GetLong(int offset) {
            int index;
            if (((offset >= 0) && (offset <= 5))) {
                index = offset;
            }
            else {
                index = 0;
            }
            // index << 2 turns the slot into a byte position. Slot 5 reads bytes 20 to 23, the
            // last four in the block.
            return *((int*)(pData + ((index << 2))));
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetWord(ushort value, int offset) {
            bool setWord = false;
            // offset counts 2-byte words and offset << 1 is the byte position, so word 11 writes
            // bytes 22 and 23. Offsets outside 0..11 return false and write nothing.
            if (((offset >= 0) && (offset <= 11))) {
                *((ushort*)(pData + (offset << 1))) = value;
                setWord = true;
            }
            return setWord;
        }

        /// <summary>
        /// An out-of-range offset falls back to word 0 rather than failing.
        /// </summary>
        public unsafe ushort GetWord(int offset) {
            int index;
            if (((offset >= 0) && (offset <= 11))) {
                index = offset;
            }
            else {
                index = 0;
            }
            // Words overlap the 4-byte slots, so GetWord(2) reads one half of slot 1. Which half
            // depends on the machine's byte order, because the read goes through a native ushort
            // pointer.
            return *((ushort*)(pData + ((index << 1))));
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetByte(byte value, int offset) {
            bool setByte = false;
            // Every byte of the block is addressable here, offsets 0 to 23, with no shift.
            if (((offset >= 0) && (offset <= 23))) {
                *((byte*)(pData + offset)) = value;
                setByte = true;
            }
            return setByte;
        }

        /// <summary>
        /// An out-of-range offset falls back to byte 0 rather than failing.
        /// </summary>
        public unsafe byte GetByte(int offset) {
            int index;
            if (((offset >= 0) && (offset <= 23))) {
                index = offset;
            }
            else {
                index = 0;
            }
            return *((byte*)(pData + ((index))));
        }
        
        /// <summary>
        /// Frees the native block and then suppresses finalization.
        /// </summary>
        public unsafe void Dispose() {
            // Copying the pointer to a local and nulling the field after the delete means a second
            // Dispose sees null and skips the free.
            byte* data = pData;
            if ((data != null)) {
                Module1.delete(data);
                this.pData = null;
            }
            // This runs even when the block was already freed, so repeated Dispose calls are
            // harmless on the managed side.
            System.GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Suppresses finalization without freeing the native block. The caller is then the only
        /// one left responsible for it.
        /// </summary>
        public void SuppressFinalization() {
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Groups a user's extended data: three extended time intervals, a mask, a name, a UDF block,
    /// an amnesty byte and a standoff end value. This class has no Dispose, so the UDF's native
    /// block is released only if someone calls pUDF.Dispose.
    /// </summary>
    public class ELDENIA_EXT_USER_DATA {
        
        public ELDENIA_EXT_TIME_INTERVAL[] pTI;
        
        public ushort fkmask;
        
        public ELDENIA_NAME pName;
        
        public ELDENIA_UDF pUDF;
        
        public byte amnesty;
        
        public uint standoffEnd;

        /// <summary>
        /// The constants give the fixed sizes of this structure's parts: three extended time
        /// intervals and two reserved bytes.
        /// </summary>
        public const int ELDENIA_LEN_EXT_UD = 61 ;

        public const int ELDENIA_LEN_NUM_XTI = 3 ;

        public const int ELDENIA_LEN_XUD_RESERVED = 2 ;
        
        /// <summary>
        /// Fills every array slot and member object, so none of them is null after construction.
        /// </summary>
        public ELDENIA_EXT_USER_DATA() {
            // The array length and the loop bound both come from ELDENIA_LEN_NUM_XTI, so all three
            // slots hold a fresh interval.
            this.pTI = new ELDENIA_EXT_TIME_INTERVAL[ELDENIA_LEN_NUM_XTI];
            int index;
            index = 0;
            do {
                this.pTI[index] = new ELDENIA_EXT_TIME_INTERVAL();
                index = (index + 1);
            }
            while ((index < ELDENIA_LEN_NUM_XTI));
            this.pName = new ELDENIA_NAME();
            // Creating the UDF allocates and clears its 24-byte native block, so each extended
            // user data object brings one native allocation with it.
            this.pUDF = new ELDENIA_UDF();
        }
    }
    
    /// <summary>
    /// Holds one user's base record: ID, template vector, authority level, reject threshold and
    /// time zone byte.
    /// </summary>
    public class ELDENIA_USER_RECORD {
        
        public ELDENIA_ID pID;
        
        public ELDENIA_TEMPLATE pTemplateVector;
        
        public ELDENIA_AUTHORITY_LEVEL authorityLevel;
        
        public ushort rejectThreshold;
        
        public byte timeZone;

        /// <summary>
        /// This is the length of the base record. The extended record adds ELDENIA_LEN_EXT_UD to it.
        /// </summary>
        public const int ELDENIA_LEN_USER_REC = 16 ;
        
        /// <summary>
        /// A new record has no authority, a reject threshold of 0 and time zone 0. The ID and
        /// template start as fresh default objects.
        /// </summary>
        public ELDENIA_USER_RECORD() {
            this.pTemplateVector = new ELDENIA_TEMPLATE();
            this.pID = new ELDENIA_ID();
            this.authorityLevel = ELDENIA_AUTHORITY_LEVEL.ELDENIA_AUTHORITY_NONE;
            this.rejectThreshold = 0;
            this.timeZone = 0;
        }
        
        /// <summary>
        /// Makes a deep copy: the ID and template are cloned, so changing the copy does not touch
        /// this record.
        /// </summary>
        public ELDENIA_USER_RECORD Clone() {
            // The new record's constructor already makes an ID and template, and the next two
            // lines replace them with clones. The result is always a plain ELDENIA_USER_RECORD,
            // even when called on an ELDENIA_EXT_USER_RECORD, so pXUD is not carried over.
            ELDENIA_USER_RECORD xArg = new ELDENIA_USER_RECORD();
            xArg.pID = this.pID.Clone();
            xArg.pTemplateVector = this.pTemplateVector.Clone();
            xArg.authorityLevel = this.authorityLevel;
            xArg.rejectThreshold = this.rejectThreshold;
            xArg.timeZone = this.timeZone;
            return xArg;
        }
    }
    
    /// <summary>
    /// Holds one ushort, which matches the 2-byte length in the constant.
    /// </summary>
    public class ELDENIA_SET_DATALOG_INDEX {
        
        public ushort head;

        public const int ELDENIA_LEN_SET_DATALOG_INDEX = 2 ;
        
        public ELDENIA_SET_DATALOG_INDEX() {
        }
    }
    
    /// <summary>
    /// Describes a push host: an enable byte, the IPv4 address as four separate bytes, a port and
    /// four timing and protocol bytes.
    /// </summary>
    public class ELDENIA_PUSH_HOST_INFO {
        
        public byte pushEnable;
        
        public byte pushHostIPaddr1;
        
        public byte pushHostIPaddr2;
        
        public byte pushHostIPaddr3;
        
        public byte pushHostIPaddr4;
        
        public ushort pushHostPort;
        
        public byte pushFrequency;
        
        public byte pushACKTimeout;
        
        public byte pushRetryPeriod;
        
        public byte pushTransportProtocol;

        /// <summary>
        /// The field sizes add up to this value: 1 enable + 4 address bytes + 2 port + 4 single
        /// bytes = 11.
        /// </summary>
        public const int ELDENIA_LEN_PUSH_HOST_INFO = 11 ;
        
        public ELDENIA_PUSH_HOST_INFO() {
        }
    }
    
    /// <summary>
    /// Adds extended user data to the base user record. All base fields and Clone are inherited
    /// unchanged.
    /// </summary>
    public class ELDENIA_EXT_USER_RECORD : ELDENIA_USER_RECORD {
        
        public ELDENIA_EXT_USER_DATA pXUD;

        /// <summary>
        /// 16 + 61 = 77, the base record length plus the extended user data length.
        /// </summary>
        public static int ELDENIA_LEN_EXT_USER_REC = (ELDENIA_LEN_USER_REC + ELDENIA_EXT_USER_DATA.ELDENIA_LEN_EXT_UD);
        
        public ELDENIA_EXT_USER_RECORD() {
            // The base constructor runs first and fills pID and the template. This line adds the
            // extended data, including its native UDF block.
            this.pXUD = new ELDENIA_EXT_USER_DATA();
        }
    }
    
    /// <summary>
    /// Pairs a user ID with message text. Both parts are created by the constructor.
    /// </summary>
    public class ELDENIA_USER_MESSAGE {
        
        public ELDENIA_ID pID;
        
        public ELDENIA_MESSAGE_TEXT pMsg;

        /// <summary>
        /// 8 + 29 = 37.
        /// </summary>
        public static int ELDENIA_LEN_UM = (8 + 29);
        
        public ELDENIA_USER_MESSAGE() {
            this.pID = new ELDENIA_ID();
            this.pMsg = new ELDENIA_MESSAGE_TEXT();
        }
    }
    
    /// <summary>
    /// Stores a time and date as six separate bytes, from second up to a one-byte year. No range is
    /// checked anywhere in this class.
    /// </summary>
    public class ELDENIA_TIME_DATE {
        
        public byte second;
        
        public byte minute;
        
        public byte hour;
        
        public byte day;
        
        public byte month;
        
        public byte year;
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IsEquivalentTo(ELDENIA_TIME_DATE pTD) {
            // All six bytes must match exactly and there is no normalisation. pTD must not be
            // null, because the first field read would throw NullReferenceException.
            bool isEquivalentTo = ((this.second == pTD.second)
                        && (this.minute == pTD.minute)
                        && (this.hour == pTD.hour)
                        && (this.day == pTD.day)
                        && (this.month == pTD.month)
                        && (this.year == pTD.year));
            return isEquivalentTo;
        }
        
        /// <summary>
        /// A new value is all zeros, so two freshly built instances compare equal.
        /// </summary>
        public ELDENIA_TIME_DATE() {
            this.second = 0;
            this.minute = 0;
            this.hour = 0;
            this.day = 0;
            this.month = 0;
            this.year = 0;
        }
    }
    
    /// <summary>
    /// Pairs a halfsecs byte with a user ID. The ID is created here, so it is never null on a new
    /// instance.
    /// </summary>
    public class USER_SPECIFIC {
        
        public byte halfsecs;
        
        public ELDENIA_ID pID;
        
        public USER_SPECIFIC() {
            this.pID = new ELDENIA_ID();
        }
    }
    
    /// <summary>
    /// A display message holds an int flag, a user-specific part and the text. Both objects are
    /// always allocated, whatever userSpecific says.
    /// </summary>
    public class ELDENIA_DISPLAY_MESSAGE {
        
        public int userSpecific;
        
        public USER_SPECIFIC pUserSpecificUnion;
        
        public ELDENIA_MESSAGE_TEXT pMsg;
        
        public ELDENIA_DISPLAY_MESSAGE() {
            this.userSpecific = 0;
            this.pUserSpecificUnion = new USER_SPECIFIC();
            this.pMsg = new ELDENIA_MESSAGE_TEXT();
        }
    }
    
    /// <summary>
    /// One bell entry: minute, hour, a duration byte and a day mask, all bytes.
    /// </summary>
    public class ELDENIA_BELL_SCHEDULE_ELEMENT {
        
        public byte min;
        
        public byte hour;
        
        public byte dur;
        
        public byte dowMask;
        
        /// <summary>
        /// Every field starts at 0, so an unset entry has zero duration.
        /// </summary>
        public ELDENIA_BELL_SCHEDULE_ELEMENT() {
            this.min = 0;
            this.hour = 0;
            this.dur = 0;
            this.dowMask = 0;
        }
    }
    
    /// <summary>
    /// One interval of a time zone: start and stop bytes plus a day-of-week mask. No constructor
    /// logic is needed because byte fields default to 0.
    /// </summary>
    public class ELDENIA_TIME_ZONE_INTERVAL {
        
        public byte start;
        
        public byte stop;
        
        public byte dowMask;
        
        /// <summary>
        /// Makes a field-by-field copy. All three members are value bytes, so the copy is
        /// independent.
        /// </summary>
        public ELDENIA_TIME_ZONE_INTERVAL Clone() {
            ELDENIA_TIME_ZONE_INTERVAL newTZI = new ELDENIA_TIME_ZONE_INTERVAL();
            newTZI.start = this.start;
            newTZI.stop = this.stop;
            newTZI.dowMask = this.dowMask;
            return newTZI;
        }
        
        public ELDENIA_TIME_ZONE_INTERVAL() {
        }
    }
    
    /// <summary>
    /// Holds one month's holiday flags. ELDENIA_TIME_ZONE_TABLE keeps twelve of these, one per
    /// month.
    /// </summary>
    public class ELDENIA_HOLIDAY_ELEMENT {
        
        /// <summary>
        /// Holds one flag per day of the month, 31 slots for every month whatever its real length.
        /// SetHoliday writes 1 and ClearHoliday writes 0.
        /// </summary>
        public int[] day;

        public const int ELDENIA_NUM_DAYS = 31 ;
        
        public ELDENIA_HOLIDAY_ELEMENT() {
            // int array elements start at 0, so a new month has no holidays marked.
            this.day = new int[ELDENIA_NUM_DAYS];
        }
        
        /// <summary>
        /// Copies all 31 day flags into a new array, so the clone does not share storage with this
        /// element.
        /// </summary>
        public ELDENIA_HOLIDAY_ELEMENT Clone() {
            int index;
            ELDENIA_HOLIDAY_ELEMENT newHE = new ELDENIA_HOLIDAY_ELEMENT();
            index = 0;
            // The clone's constructor already allocated its array, so the days are copied into
            // that array instead of replacing it.
            int[] newDays = newHE.day;
            do {
                newDays[index] = this.day[index];
                index = (index + 1);
            }
            while ((index < ELDENIA_NUM_DAYS));
            return newHE;
        }
    }
    
    /// <summary>
    /// One time zone made of four intervals. The day bit constants below combine into an interval's
    /// dowMask.
    /// </summary>
    public class ELDENIA_TIME_ZONE_ELEMENT {
        
        public ELDENIA_TIME_ZONE_INTERVAL[] ptzInterval;

        public const int ELDENIA_NUM_TIME_ZONE_INTERVALS = 4 ;

        /// <summary>
        /// The day-of-week constants are single bits for building dowMask: Sunday is bit 0 and
        /// Saturday is bit 6. Bit 7 marks holidays. For example, Monday to Friday is 2+4+8+16+32 =
        /// 62.
        /// </summary>
        public const int ELDENIA_SUNDAY = 1 ;

        public const int ELDENIA_MONDAY = 2 ;

        public const int ELDENIA_TUESDAY = 4 ;

        public const int ELDENIA_WEDNESDAY = 8 ;

        public const int ELDENIA_THURSDAY = 16 ;

        public const int ELDENIA_FRIDAY = 32 ;

        public const int ELDENIA_SATURDAY = 64 ;

        /// <summary>
        /// Bit 7 lets a mask include holidays along with weekdays. For example, ELDENIA_SATURDAY |
        /// ELDENIA_SUNDAY | ELDENIA_HOLIDAY = 64 + 1 + 128 = 193.
        /// </summary>
        public const int ELDENIA_HOLIDAY = 128 ;
        
        /// <summary>
        /// Creates all four intervals, so GetInterval never returns null for an index in 1..4.
        /// </summary>
        public ELDENIA_TIME_ZONE_ELEMENT() {
            this.ptzInterval = new ELDENIA_TIME_ZONE_INTERVAL[ELDENIA_NUM_TIME_ZONE_INTERVALS];
            int index;
            index = 0;
            do {
                this.ptzInterval[index] = new ELDENIA_TIME_ZONE_INTERVAL();
                index = (index + 1);
            }
            while ((index < ELDENIA_NUM_TIME_ZONE_INTERVALS));
        }
        
        /// <summary>
        /// Interval numbers run from 1 to 4 and map to array slots 0..3. Any other number is
        /// silently ignored.
        /// </summary>
        public void SetInterval(int sInterval, byte sStart, byte sStop, byte sDOWMask) {
            if (((sInterval >= 1) && (sInterval <= ELDENIA_NUM_TIME_ZONE_INTERVALS))) {
                // Converts the 1-based interval number to a slot. Interval 4 maps to slot 3.
                int index = (sInterval - 1);
                this.ptzInterval[index].start = sStart;
                this.ptzInterval[index].stop = sStop;
                this.ptzInterval[index].dowMask = sDOWMask;
            }
        }
        
        /// <summary>
        /// Returns the live interval object, not a copy, so changes to it alter this element.
        /// Returns null for a number outside 1..4.
        /// </summary>
        public ELDENIA_TIME_ZONE_INTERVAL GetInterval(int sInterval) {
            ELDENIA_TIME_ZONE_INTERVAL psTZI = null;
            ELDENIA_TIME_ZONE_INTERVAL[] intervals = this.ptzInterval;
            // The array is checked for null because the public field can be replaced by a caller
            // after construction.
            if (((intervals != null) 
                        && ((sInterval >= 1) && (sInterval <= ELDENIA_NUM_TIME_ZONE_INTERVALS)))) {
                psTZI = intervals[sInterval - 1];
            }
            return psTZI;
        }
        
        /// <summary>
        /// Builds fresh interval objects rather than copying references, so the clone is
        /// independent of this element.
        /// </summary>
        public ELDENIA_TIME_ZONE_ELEMENT Clone() {
            int index;
            ELDENIA_TIME_ZONE_INTERVAL psTZI = null;
            ELDENIA_TIME_ZONE_INTERVAL psTZI2 = null;
            // The new element's constructor already made four intervals, and the loop overwrites
            // each slot with a fresh copy. It assumes all four source slots are non-null and would
            // throw otherwise.
            ELDENIA_TIME_ZONE_ELEMENT NewTZE = new ELDENIA_TIME_ZONE_ELEMENT();
            index = 0;
            ELDENIA_TIME_ZONE_INTERVAL[] newIntervals = NewTZE.ptzInterval;
            do {
                psTZI2 = this.ptzInterval[index];
                psTZI = new ELDENIA_TIME_ZONE_INTERVAL();
                psTZI.start = psTZI2.start;
                psTZI.stop = psTZI2.stop;
                psTZI.dowMask = psTZI2.dowMask;
                newIntervals[index] = psTZI;
                index = (index + 1);
            }
            while ((index < ELDENIA_NUM_TIME_ZONE_INTERVALS));
            return NewTZE;
        }
    }
    
    /// <summary>
    /// The full time zone table: twelve months of holiday flags and sixty time zones of four
    /// intervals each.
    /// </summary>
    public class ELDENIA_TIME_ZONE_TABLE {
        
        public ELDENIA_HOLIDAY_ELEMENT[] holiday;
        
        public ELDENIA_TIME_ZONE_ELEMENT[] timeZone;

        public const int ELDENIA_NUM_MONTHS = 12 ;

        public const int ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS = 60 ;
        
        /// <summary>
        /// Month runs 1..12 and day runs 1..31, both 1-based. Values out of range are ignored
        /// without error.
        /// </summary>
        public void SetHoliday(int sMonth, int sDay) {
            // SetHoliday(12, 25) sets holiday[11].day[24] to 1. Day 31 is accepted for every
            // month, including months with fewer days.
            if ((((sMonth >= 1) && (sMonth <= ELDENIA_NUM_MONTHS)) 
                        && ((sDay >= 1) && (sDay <= ELDENIA_HOLIDAY_ELEMENT.ELDENIA_NUM_DAYS)))) {
                this.holiday[sMonth - 1].day[sDay - 1] = 1;
            }
        }
        
        public void ClearHoliday(int sMonth, int sDay) {
            if ((((sMonth >= 1) && (sMonth <= ELDENIA_NUM_MONTHS)) 
                        && ((sDay >= 1) && (sDay <= ELDENIA_HOLIDAY_ELEMENT.ELDENIA_NUM_DAYS)))) {
                // Uses the same mapping as SetHoliday and writes 0. Clearing a day that was never
                // set leaves it at 0.
                this.holiday[sMonth - 1].day[sDay - 1] = 0;
            }
        }
        
        /// <summary>
        /// Time zone numbers 1..60 map to slots 0..59, as in SetTimeZoneInterval; null outside.
        /// </summary>
        public ELDENIA_TIME_ZONE_ELEMENT GetTimezoneElement(int sElement) {
            ELDENIA_TIME_ZONE_ELEMENT psTZE = null;
            ELDENIA_TIME_ZONE_ELEMENT[] elements = this.timeZone;
            // The public array can be replaced by a caller, so it is checked for null before
            // indexing.
            if (((elements != null) 
                        && ((sElement >= 1) && (sElement <= ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS)))) {
                psTZE = elements[sElement - 1];
            }
            return psTZE;
        }
        
        /// <summary>
        /// Time zone numbers 1..60 map to slots 0..59. Interval range checking is left to
        /// SetInterval.
        /// </summary>
        public void SetTimeZoneInterval(int sTimeZone, int sInterval, byte sStart, byte sStop, byte sDOWMask) {
            if (((sTimeZone >= 1) && (sTimeZone <= ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS))) {
                // SetTimeZoneInterval(60, 4, ...) reaches timeZone[59].ptzInterval[3]. A bad
                // interval number is dropped silently by SetInterval, so the caller gets no sign
                // of failure.
                this.timeZone[sTimeZone - 1].SetInterval(sInterval, sStart, sStop, sDOWMask);
            }
        }
        
        /// <summary>
        /// Allocates all 12 holiday months and all 60 time zones, so indexing inside those ranges
        /// never meets null.
        /// </summary>
        public ELDENIA_TIME_ZONE_TABLE() {
            this.holiday = new ELDENIA_HOLIDAY_ELEMENT[ELDENIA_NUM_MONTHS];
            int index;
            index = 0;
            do {
                this.holiday[index] = new ELDENIA_HOLIDAY_ELEMENT();
                index = (index + 1);
            }
            while ((index < ELDENIA_NUM_MONTHS));
            this.timeZone = new ELDENIA_TIME_ZONE_ELEMENT[ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS];
            index = 0;
            do {
                this.timeZone[index] = new ELDENIA_TIME_ZONE_ELEMENT();
                index = (index + 1);
            }
            while ((index < ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS));
        }
        
        /// <summary>
        /// Makes a deep copy: each month and each time zone is cloned, and the clones replace the
        /// fresh ones created by the constructor.
        /// </summary>
        public ELDENIA_TIME_ZONE_TABLE Clone() {
            int holidayIndex;
            int zoneIndex;
            // The constructor of the new table allocates 12 months and 60 zones that the loops
            // below overwrite with clones.
            ELDENIA_TIME_ZONE_TABLE NewTzTable = new ELDENIA_TIME_ZONE_TABLE();
            holidayIndex = 0;
            ELDENIA_TIME_ZONE_ELEMENT[] newTimeZones;
            ELDENIA_HOLIDAY_ELEMENT[] newHolidays = NewTzTable.holiday;
            do {
                newHolidays[holidayIndex] = this.holiday[holidayIndex].Clone();
                holidayIndex = (holidayIndex + 1);
            }
            while ((holidayIndex < ELDENIA_NUM_MONTHS));
            zoneIndex = 0;
            newTimeZones = NewTzTable.timeZone;
            do {
                newTimeZones[zoneIndex] = this.timeZone[zoneIndex].Clone();
                zoneIndex = (zoneIndex + 1);
            }
            while ((zoneIndex < ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS));
            return NewTzTable;
        }
    }
    
    /// <summary>
    /// Holds the bell schedule as a fixed array of 100 elements.
    /// </summary>
    public class ELDENIA_BELL_SCHEDULE_TABLE {
        
        public ELDENIA_BELL_SCHEDULE_ELEMENT[] bell;

        public const int ELDENIA_NUM_BELL_SCHEDULE_ITEMS = 100 ;
        
        /// <summary>
        /// All 100 bell entries start as zeroed elements rather than null.
        /// </summary>
        public ELDENIA_BELL_SCHEDULE_TABLE() {
            this.bell = new ELDENIA_BELL_SCHEDULE_ELEMENT[ELDENIA_NUM_BELL_SCHEDULE_ITEMS];
            int index;
            index = 0;
            do {
                this.bell[index] = new ELDENIA_BELL_SCHEDULE_ELEMENT();
                index = (index + 1);
            }
            while ((index < ELDENIA_NUM_BELL_SCHEDULE_ITEMS));
        }
    }
    
    /// <summary>
    /// Reader status: three raw status bytes followed by many int fields, one per status item.
    /// Nothing is initialised here, so every field starts at 0.
    /// </summary>
    public class ELDENIA_STATUS {
        
        public byte sysStat0;
        
        public byte sysStat1;
        
        public byte monStat;
        
        public int h_read;
        
        public int led1;
        
        public int led2;
        
        public int led3;
        
        public int led4;
        
        public int any_key;
        
        public int aux_out1;
        
        public int aux_out2;
        
        public int res_sys;
        
        public int verify_rdy;
        
        public int rslts_rdy;
        
        public int failed_cmd;
        
        public int dlog_rdy;
        
        public int id_nim;
        
        public int cmd_bsy;
        
        public int kp_id;
        
        public int tmpr_st;
        
        public int aux_in2;
        
        public int aux_st;
        
        public int aux_in1;
        
        public int door_st;
        
        public int rex_st;
        
        public int lock_st;
        
        public int auxo_st;
        
        public ELDENIA_STATUS() {
        }
    }
    
    /// <summary>
    /// Describes a reader: model, memory option, PROM date and name, serial number, capacities,
    /// counts of enrolled users and stored logs, configuration text and adaptor type.
    /// </summary>
    public class ELDENIA_READER_INFO {
        
        public ELDENIA_MODEL model;
        
        public ELDENIA_MEMORY_OPTIONS memory;
        
        public ELDENIA_PROM_DATE pPromDate;
        
        public ELDENIA_PROM_NAME pPromName;
        
        public uint sn;
        
        public byte snp;
        
        public ushort userCap;
        
        public ushort dlogCap;
        
        public ushort usersEnrolled;
        
        public ushort dlogsPresent;
        
        public ELDENIA_CONFIG_TEXT pConfig;
        
        public ELDENIA_ADAPTOR_TYPE adaptorType;
        
        public byte altProm;
        
        public byte UCapExtByte;
        
        public byte UNumExtByte;
        
        /// <summary>
        /// Owned 102-byte native buffer. Unlike the ELDENIA_UDF block, it is not zeroed here.
        /// </summary>
        public unsafe byte* raw;
        
        /// <summary>
        /// Allocates the native buffer. Dispose must be called to free it.
        /// </summary>
        public unsafe ELDENIA_READER_INFO() {
            // The native buffer is allocated first. If a later line throws, the buffer is not
            // freed by anything in this constructor.
            this.raw = ((byte*)(Module1.@new(102U)));
            this.pPromDate = new ELDENIA_PROM_DATE();
            this.pPromName = new ELDENIA_PROM_NAME();
            this.pConfig = new ELDENIA_CONFIG_TEXT();
        }
        
        /// <summary>
        /// Frees the native buffer and then suppresses finalization.
        /// </summary>
        public unsafe void Dispose() {
            // Same pattern as ELDENIA_UDF.Dispose: nulling the field makes a repeated call skip
            // the free.
            byte* data = this.raw;
            if ((data != null)) {
                Module1.delete(data);
                this.raw = null;
            }
            System.GC.SuppressFinalize(this);
        }
        
        public void SuppressFinalization() {
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// exposure is unsigned, while row and col are signed shorts, so they can hold negative
    /// offsets.
    /// </summary>
    public class ELDENIA_CALIBRATION_DATA {
        
        public ushort exposure;
        
        public short row;
        
        public short col;
        
        public ELDENIA_CALIBRATION_DATA() {
        }
    }
    
    /// <summary>
    /// Pairs a user ID with a score. Both start at default values.
    /// </summary>
    public class ELDENIA_RESULTS {
        
        public ELDENIA_ID pID;
        
        public ushort score;
        
        public ELDENIA_RESULTS() {
            this.pID = new ELDENIA_ID();
            this.score = 0;
        }
    }
    
    /// <summary>
    /// Pairs a score with a template vector. The template is created here, and score starts at 0.
    /// </summary>
    public class ELDENIA_LAST_TEMPLATE {
        
        public ushort score;
        
        public ELDENIA_TEMPLATE pTemplateVector;
        
        public ELDENIA_LAST_TEMPLATE() {
            this.pTemplateVector = new ELDENIA_TEMPLATE();
        }
    }
    
    /// <summary>
    /// Holds the reader setup settings: thresholds, flags, timings, baud rates, address, modes,
    /// daylight-saving dates, five passwords and a 128-byte native buffer.
    /// </summary>
    public class ELDENIA_SETUP_DATA {
        
        public ushort threshold;
        
        public int auxFlag;
        
        public ushort auxTimeout;
        
        public int printFlag;
        
        public int statusFlag;
        
        public int auxAlarmFlagD;
        
        public int auxAlarmFlagA;
        
        public int auxAlarmFlagI;
        
        public int auxAlarmFlagT;
        
        public int auxAlarmFlagP;
        
        public ushort lockTime;
        
        public ushort shuntTime;
        
        public ELDENIA_BAUD networkBaudIndex;
        
        public ELDENIA_BAUD printerBaudIndex;
        
        public byte readerAddress;
        
        public ushort facilityCode;
        
        public ELDENIA_OPERATING_MODE operatingMode;
        
        public ELDENIA_OUTPUT_MODE outputMode;
        
        public int beeperFlag;
        
        public byte idLength;
        
        public byte accountingMode;
        
        public byte unlockTimeZone;
        
        public byte auxTimeZone;
        
        public int auxDuressFlag;
        
        public byte duressCharacter;
        
        public byte numberOfTries;
        
        public ELDENIA_TIME_DATE pDlsOn;
        
        public ELDENIA_TIME_DATE pDlsOff;
        
        public int display12Hour;
        
        public unsafe byte* raw;
        
        public ELDENIA_PASSWORD[] passwords;
        
        /// <summary>
        /// Each password starts with its first byte set to index + 49, giving the characters '1' to
        /// '5' for passwords 1..5. The other fields are set to their default values.
        /// </summary>
        public unsafe ELDENIA_SETUP_DATA() {
            // The literal 5 sets the array size and also bounds the loops here and in
            // IsEquivalentTo, so all three must stay equal.
            this.passwords = new ELDENIA_PASSWORD[5];
            int index;
            index = 0;
            do {
                ELDENIA_PASSWORD[] pwds = this.passwords;
                // The next write goes through the new password's pwd pointer, so pwd must already
                // point at writable storage when the ELDENIA_PASSWORD constructor returns.
                pwds[index] = new ELDENIA_PASSWORD();
                *((sbyte*)(pwds[index].pwd)) = ((sbyte)((index + 49)));
                index = (index + 1);
            }
            while ((index < 5));
            // Owned 128-byte native buffer, freed only by Dispose.
            this.raw = ((byte*)(Module1.@new(128U)));
            this.pDlsOn = new ELDENIA_TIME_DATE();
            this.pDlsOff = new ELDENIA_TIME_DATE();
            this.threshold = 100;
            this.auxFlag = 1;
            this.auxTimeout = 5;
            this.printFlag = 1;
            this.statusFlag = 0;
            this.auxAlarmFlagD = 0;
            this.auxAlarmFlagA = 0;
            this.auxAlarmFlagI = 0;
            this.auxAlarmFlagT = 0;
            this.auxAlarmFlagP = 0;
            this.lockTime = 5;
            this.shuntTime = 10;
            this.networkBaudIndex = ELDENIA_BAUD.ELDENIA_9600;
            this.printerBaudIndex = ELDENIA_BAUD.ELDENIA_9600;
            this.readerAddress = 0;
            this.facilityCode = 50;
            this.operatingMode = ELDENIA_OPERATING_MODE.ELDENIA_REMOTE;
            this.outputMode = ELDENIA_OUTPUT_MODE.ELDENIA_LOCK;
            this.beeperFlag = 1;
            this.idLength = 11;
            this.accountingMode = 0;
            // 61 is one greater than ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS (60), so these defaults
            // fall outside the table's 1..60 range of zone numbers.
            this.unlockTimeZone = 61;
            this.auxTimeZone = 61;
            this.auxDuressFlag = 0;
            this.duressCharacter = 42;
            this.numberOfTries = 3;
            this.display12Hour = 0;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEquivalentTo(ELDENIA_SETUP_DATA spSetup) {
            // Passwords are compared first and the method returns false at the first mismatch.
            // spSetup and all ten password slots must be non-null, and the raw buffer's contents
            // are never compared.
            int index = 0;
            ELDENIA_PASSWORD[] ownPasswords = this.passwords;
            ELDENIA_PASSWORD[] otherPasswords = spSetup.passwords;
            do {
                if (!ownPasswords[index].IsEquivalentTo(otherPasswords[index])) {
                    return false;
                }
                index = (index + 1);
            }
            while ((index < 5));
            // Both daylight-saving dates are compared field by field through
            // ELDENIA_TIME_DATE.IsEquivalentTo.
            bool isEquivalentTo = (this.pDlsOn.IsEquivalentTo(spSetup.pDlsOn)
                        && this.pDlsOff.IsEquivalentTo(spSetup.pDlsOff)
                        && (this.threshold == spSetup.threshold)
                        && (this.auxFlag == spSetup.auxFlag)
                        && (this.auxTimeout == spSetup.auxTimeout)
                        && (this.printFlag == spSetup.printFlag)
                        && (this.statusFlag == spSetup.statusFlag)
                        && (this.auxAlarmFlagD == spSetup.auxAlarmFlagD)
                        && (this.auxAlarmFlagA == spSetup.auxAlarmFlagA)
                        && (this.auxAlarmFlagI == spSetup.auxAlarmFlagI)
                        && (this.auxAlarmFlagT == spSetup.auxAlarmFlagT)
                        && (this.auxAlarmFlagP == spSetup.auxAlarmFlagP)
                        && (this.lockTime == spSetup.lockTime)
                        && (this.shuntTime == spSetup.shuntTime)
                        && (this.networkBaudIndex == spSetup.networkBaudIndex)
                        && (this.printerBaudIndex == spSetup.printerBaudIndex)
                        && (this.readerAddress == spSetup.readerAddress)
                        && (this.facilityCode == spSetup.facilityCode)
                        && (this.operatingMode == spSetup.operatingMode)
                        && (this.outputMode == spSetup.outputMode)
                        && (this.beeperFlag == spSetup.beeperFlag)
                        && (this.idLength == spSetup.idLength)
                        && (this.accountingMode == spSetup.accountingMode)
                        && (this.unlockTimeZone == spSetup.unlockTimeZone)
                        && (this.auxTimeZone == spSetup.auxTimeZone)
                        && (this.auxDuressFlag == spSetup.auxDuressFlag)
                        && (this.duressCharacter == spSetup.duressCharacter)
                        && (this.numberOfTries == spSetup.numberOfTries)
                        && (this.display12Hour == spSetup.display12Hour));
            return isEquivalentTo;
        }
        
        /// <summary>
        /// Frees the 128-byte native buffer and then suppresses finalization.
        /// </summary>
        public unsafe void Dispose() {
            // Frees the buffer once. A second call sees null and only repeats SuppressFinalize.
            byte* data = this.raw;
            if ((data != null)) {
                Module1.delete(data);
                this.raw = null;
            }
            System.GC.SuppressFinalize(this);
        }
        
        public void SuppressFinalization() {
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Holds one int flag, onverified, which starts at 1.
    /// </summary>
    public class ELDENIA_AUX_CLEAR_FLAG {
        
        public int onverified;
        
        /// <summary>
        /// onverified defaults to 1.
        /// </summary>
        public ELDENIA_AUX_CLEAR_FLAG() {
            this.onverified = 1;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEquivalentTo(ELDENIA_AUX_CLEAR_FLAG spSetup) {
            bool isEquivalentTo = (this.onverified == spSetup.onverified);
            return isEquivalentTo;
        }
    }
    
    /// <summary>
    /// Holds thirteen int event flags, from tamper to auxkpd.
    /// </summary>
    public class ELDENIA_AUX_EVENT_FLAGS {
        
        public int tamper;
        
        public int tzviol;
        
        public int idref;
        
        public int duress;
        
        public int auxin1;
        
        public int auxin2;
        
        public int door;
        
        public int tryagain;
        
        public int f1key;
        
        public int f2key;
        
        public int power;
        
        public int unlock;
        
        public int auxkpd;
        
        /// <summary>
        /// Every event flag starts at 0.
        /// </summary>
        public ELDENIA_AUX_EVENT_FLAGS() {
            this.tamper = 0;
            this.tzviol = 0;
            this.idref = 0;
            this.duress = 0;
            this.auxin1 = 0;
            this.auxin2 = 0;
            this.door = 0;
            this.tryagain = 0;
            this.f1key = 0;
            this.f2key = 0;
            this.power = 0;
            this.unlock = 0;
            this.auxkpd = 0;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEquivalentTo(ELDENIA_AUX_EVENT_FLAGS spAuxFlags) {
            // All thirteen flags must match. spAuxFlags must not be null.
            bool isEquivalentTo = ((this.tamper == spAuxFlags.tamper)
                        && (this.tzviol == spAuxFlags.tzviol)
                        && (this.idref == spAuxFlags.idref)
                        && (this.duress == spAuxFlags.duress)
                        && (this.auxin1 == spAuxFlags.auxin1)
                        && (this.auxin2 == spAuxFlags.auxin2)
                        && (this.door == spAuxFlags.door)
                        && (this.tryagain == spAuxFlags.tryagain)
                        && (this.f1key == spAuxFlags.f1key)
                        && (this.f2key == spAuxFlags.f2key)
                        && (this.power == spAuxFlags.power)
                        && (this.unlock == spAuxFlags.unlock)
                        && (this.auxkpd == spAuxFlags.auxkpd));
            return isEquivalentTo;
        }
    }
    
    /// <summary>
    /// One aux output's setup: the event flags that trigger it, a time, a clear flag and a time
    /// zone byte.
    /// </summary>
    public class ELDENIA_AUX_OUTPUT_SETUP {
        
        public ELDENIA_AUX_EVENT_FLAGS pFlags;
        
        public ushort time;
        
        public ELDENIA_AUX_CLEAR_FLAG pClear;
        
        public byte tz;
        
        /// <summary>
        /// Defaults are time 5 and tz 61. Fresh objects for the flags and the clear setting mean
        /// comparisons never meet null.
        /// </summary>
        public ELDENIA_AUX_OUTPUT_SETUP() {
            this.pFlags = new ELDENIA_AUX_EVENT_FLAGS();
            this.pClear = new ELDENIA_AUX_CLEAR_FLAG();
            this.time = 5;
            this.tz = 61;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEquivalentTo(ELDENIA_AUX_OUTPUT_SETUP spSetup) {
            // The clear flag is compared by reading onverified directly, which gives the same
            // result as ELDENIA_AUX_CLEAR_FLAG.IsEquivalentTo, its only compared field.
            bool isEquivalentTo = (this.pFlags.IsEquivalentTo(spSetup.pFlags)
                        && (this.time == spSetup.time)
                        && (this.pClear.onverified == spSetup.pClear.onverified)
                        && (this.tz == spSetup.tz));
            return isEquivalentTo;
        }
    }
    
    public partial class ELDENIA_EXT_SETUP_DATA {
        
        /// <summary>
        /// Compared through its own IsEquivalentTo and created in Init, not in a field initializer.
        /// </summary>
        public ELDENIA_READY_STRING pReadyStr;
        
        public byte serMode;
        
        /// <summary>
        /// Event flags for aux output 0. Outputs 1 and 2 use full output setups with time, clear
        /// flag and time zone.
        /// </summary>
        public ELDENIA_AUX_EVENT_FLAGS pAux0Flags;
        
        public ELDENIA_AUX_OUTPUT_SETUP pAux1;
        
        public ELDENIA_AUX_OUTPUT_SETUP pAux2;
        
        public int hpDlogFlag;
        
        public byte timeScale;
        
        public byte auxKpdCtrl;
        
        public ELDENIA_LANGUAGE langType;
        
        public ELDENIA_DATE_FORMAT dateFmt;
        
        public byte ringCount;
        
        public byte ringTimeout;
        
        public byte ringDelay;
        
        public ushort defFKMasks;
        
        public byte ruleFlag;
        
        public byte enableTAStandoff;
        
        public byte enable_PwL5Menu;
        
        public byte out4C1;
        
        public byte out4C2;
        
        public byte out4C3;
        
        public byte taSO1;
        
        public byte taSO2;
        
        public byte taSO3;
        
        public byte taBC1;
        
        public byte taBC2;
        
        public byte taBC3;
        
        /// <summary>
        /// Owned 128-byte native buffer, allocated in Init and freed only by Dispose.
        /// </summary>
        public unsafe byte* raw;
        
        /// <summary>
        /// All setup work happens in Init. The parameterless constructor is the same as passing
        /// false.
        /// </summary>
        public unsafe ELDENIA_EXT_SETUP_DATA([MarshalAs(UnmanagedType.U1)] bool bIsHP4K) {
            this.Init(bIsHP4K);
        }
        
        public unsafe ELDENIA_EXT_SETUP_DATA() {
            this.Init(false);
        }
        
        /// <summary>
        /// Creates the ready string, the aux setups and the 128-byte raw buffer; the HP-4K datalog
        /// flag follows bIsHP4K, every other setting starts at 0.
        /// </summary>
        public unsafe void Init([MarshalAs(UnmanagedType.U1)] bool bIsHP4K) {
            // Each call allocates a new raw buffer and stores it over the previous pointer, which
            // is not freed here. The constructors each call Init once.
            this.pReadyStr = new ELDENIA_READY_STRING();
            this.pAux0Flags = new ELDENIA_AUX_EVENT_FLAGS();
            this.pAux1 = new ELDENIA_AUX_OUTPUT_SETUP();
            this.pAux2 = new ELDENIA_AUX_OUTPUT_SETUP();
            this.raw = ((byte*)(Module1.@new(128U)));
            // true gives 1 and false gives 0. Every field not set in Init keeps its default of 0.
            this.hpDlogFlag = bIsHP4K ? 1 : 0;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEquivalentTo(ELDENIA_EXT_SETUP_DATA spSetup) {
            // Only fields up to defFKMasks are compared. ruleFlag, enableTAStandoff,
            // enable_PwL5Menu, out4C1 to out4C3, taSO1 to taSO3, taBC1 to taBC3 and the raw buffer
            // do not affect the result.
            bool isEquivalentTo = (this.pReadyStr.IsEquivalentTo(spSetup.pReadyStr)
                        && (this.serMode == spSetup.serMode)
                        && this.pAux0Flags.IsEquivalentTo(spSetup.pAux0Flags)
                        && this.pAux1.IsEquivalentTo(spSetup.pAux1)
                        && this.pAux2.IsEquivalentTo(spSetup.pAux2)
                        && (this.hpDlogFlag == spSetup.hpDlogFlag)
                        && (this.timeScale == spSetup.timeScale)
                        && (this.auxKpdCtrl == spSetup.auxKpdCtrl)
                        && (this.langType == spSetup.langType)
                        && (this.dateFmt == spSetup.dateFmt)
                        && (this.ringCount == spSetup.ringCount)
                        && (this.ringTimeout == spSetup.ringTimeout)
                        && (this.ringDelay == spSetup.ringDelay)
                        && (this.defFKMasks == spSetup.defFKMasks));
            return isEquivalentTo;
        }
        
        /// <summary>
        /// Frees the native raw buffer when it is present, then suppresses finalization.
        /// </summary>
        public unsafe void Dispose() {
            // Same pattern as the other Dispose methods: the null check and the reset make a
            // repeated call skip the free.
            byte* data = this.raw;
            if ((data != null)) {
                Module1.delete(data);
                this.raw = null;
            }
            System.GC.SuppressFinalize(this);
        }
        
        public void SuppressFinalization() {
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Holds one ushort OEM code, which starts at 0.
    /// </summary>
    public class ELDENIA_OEM_CODE {
        
        public ushort oem;
        
        public ELDENIA_OEM_CODE() {
        }
    }
    
    /// <summary>
    /// Holds hours as a ushort (up to 65535), minutes as a byte and a deduct byte. All three start
    /// at 0.
    /// </summary>
    public class ELDENIA_BULK_HOURS {
        
        public ushort hours;
        
        public byte minutes;
        
        public byte deduct;
        
        public ELDENIA_BULK_HOURS() {
        }
    }
    
    /// <summary>
    /// Holds dollars as a ushort, cents as a byte and a deduct byte. Nothing checks that cents
    /// stays below 100.
    /// </summary>
    public class ELDENIA_BULK_DOLLARS {
        
        public ushort dollars;
        
        public byte cents;
        
        public byte deduct;
        
        public ELDENIA_BULK_DOLLARS() {
        }
    }
}
