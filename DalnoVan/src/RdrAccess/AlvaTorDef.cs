/*
 * Holds fixed-size byte layouts for date-times, DESFire, iClass and MIFARE keys, the setup block,
 * user records, templates and Wiegand formats. Key values are kept in managed arrays. Date-time,
 * template, Wiegand grid and mapping, and setup raw buffers come from Rdrdef.@new and go back
 * through each class's Dispose, which nulls the pointer and suppresses finalization. Set methods
 * zero-pad shorter input, except the template, which needs an exact length. Get methods return
 * copies. A user joins one header, whose two date-times are filled at construction, with two
 * templates.
 */
namespace DalnoVan.RdrAccess
{
    using Microsoft.VisualC;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Eight-byte date-time kept in a Rdrdef.@new buffer. The constructor clears it, so a fresh
    /// instance reads as all zeros until SetDateTime runs.
    /// </summary>
    public class ELDENIA_FK_DATE_TIME
    {
        public const int ELDENIA_FK_LEN_DATE_TIME = 8;
        /// <summary>
        /// Raw pointer that callers may read directly. After Dispose it is null, so every method
        /// here that dereferences it needs the object undisposed.
        /// </summary>
        public unsafe byte* pArray;

        public unsafe ELDENIA_FK_DATE_TIME()
        {
            this.pArray = (byte*) Rdrdef.@new(ELDENIA_FK_LEN_DATE_TIME);
            int i = 0;
            do
            {
                this.pArray[i] = 0;
                i++;
            }
            while (i < ELDENIA_FK_LEN_DATE_TIME);
        }

        /// <summary>
        /// Stores year (2 bytes, high first), month, day, hour, minute, second and day of week.
        /// </summary>
        public unsafe void SetDateTime(DateTime dt)
        {
            // Year is split high byte first: a year of 0x07D0 gives 0x07 then 0xD0. DateTime never
            // goes above 9999, so the two bytes always hold the whole year.
            this.pArray[0] = (byte) (dt.Year >> 8);
            this.pArray[1] = (byte) dt.Year;
            this.pArray[2] = (byte) dt.Month;
            this.pArray[3] = (byte) dt.Day;
            this.pArray[4] = (byte) dt.Hour;
            this.pArray[5] = (byte) dt.Minute;
            this.pArray[6] = (byte) dt.Second;
            // DayOfWeek converts to 0 for Sunday through 6 for Saturday, as in the .NET
            // enumeration.
            this.pArray[7] = (byte) dt.DayOfWeek;
        }

        /// <summary>
        /// The clone allocates and clears its own buffer, then receives the eight bytes. The two
        /// objects share no memory, so each needs its own Dispose.
        /// </summary>
        public unsafe ELDENIA_FK_DATE_TIME Clone()
        {
            ELDENIA_FK_DATE_TIME clone = new ELDENIA_FK_DATE_TIME();
            int i = 0;
            byte* target = clone.pArray;
            do
            {
                target[i] = this.pArray[i];
                i++;
            }
            while (i < ELDENIA_FK_LEN_DATE_TIME);
            return clone;
        }

        /// <summary>
        /// A null argument leaves this instance unchanged. Otherwise all eight bytes are
        /// overwritten, and both buffers must still be allocated because neither pointer is
        /// checked.
        /// </summary>
        public unsafe void Copy(ELDENIA_FK_DATE_TIME pDateTime)
        {
            if (pDateTime != null)
            {
                int i = 0;
                do
                {
                    this.pArray[i] = pDateTime.pArray[i];
                    i++;
                }
                while (i < ELDENIA_FK_LEN_DATE_TIME);
            }
        }

        /// <summary>
        /// The pointer is cleared after freeing, so a second Dispose frees nothing again.
        /// </summary>
        public unsafe void Dispose()
        {
            byte* pArray = this.pArray;
            if (pArray != null)
            {
                Rdrdef.delete(pArray);
                this.pArray = null;
            }
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// 18 equals the designator byte, the level byte and the 16-byte value. The constructor starts
    /// both bytes at 1 and creates a freshly cleared value.
    /// </summary>
    public class ELDENIA_FK_DESFIRE_KEY
    {
        public const int ELDENIA_FK_LEN_DESFIRE_KEY = 18;
        public byte keyDesignator;
        public byte keyLevel;
        public ELDENIA_FK_DESFIRE_KEY_VALUE pKeyValue;

        public ELDENIA_FK_DESFIRE_KEY()
        {
            this.keyDesignator = 1;
            this.keyLevel = 1;
            this.pKeyValue = new ELDENIA_FK_DESFIRE_KEY_VALUE();
        }
    }

    /// <summary>
    /// Sixteen-byte key value in a managed array, so unlike the pointer-based classes it has
    /// nothing to Dispose.
    /// </summary>
    public class ELDENIA_FK_DESFIRE_KEY_VALUE
    {
        public const int ELDENIA_FK_LEN_DESFIRE_KEY_VALUE = 0x10;
        public byte[] pArray;

        public ELDENIA_FK_DESFIRE_KEY_VALUE()
        {
            byte[] array = new byte[ELDENIA_FK_LEN_DESFIRE_KEY_VALUE];
            this.pArray = array;
            int i = 0;
            do
            {
                array[i] = 0;
                i++;
            }
            while (i < ELDENIA_FK_LEN_DESFIRE_KEY_VALUE);
        }

        /// <summary>
        /// Compares byte by byte and stops at the first mismatch, so equal holds the outcome of the
        /// last pair checked. A null spKeyValue throws NullReferenceException on its first access.
        /// </summary>
        public bool IsEquivalentTo(ELDENIA_FK_DESFIRE_KEY_VALUE spKeyValue)
        {
            int i = 0;
            bool equal = true;
            while (i < ELDENIA_FK_LEN_DESFIRE_KEY_VALUE)
            {
                equal = this.pArray[i] == spKeyValue.pArray[i];
                i++;
                if (!equal)
                {
                    break;
                }
            }
            return equal;
        }

        /// <summary>
        /// Returns a new array, so changing the result never changes the stored key.
        /// </summary>
        public byte[] GetValue()
        {
            int i = 0;
            byte[] buffer = new byte[ELDENIA_FK_LEN_DESFIRE_KEY_VALUE];
            do
            {
                buffer[i] = this.pArray[i];
                i++;
            }
            while (i < ELDENIA_FK_LEN_DESFIRE_KEY_VALUE);
            return buffer;
        }

        /// <summary>
        /// Input of up to 16 bytes is copied and the rest zeroed: a 10-byte value fills bytes 0 to
        /// 9, zeros 10 to 15 and returns true. Longer input returns false with pArray untouched,
        /// and null input throws on Length.
        /// </summary>
        public bool SetValue(byte[] aValue)
        {
            bool result = false;
            int length = aValue.Length;
            if (length <= ELDENIA_FK_LEN_DESFIRE_KEY_VALUE)
            {
                int i = 0;
                while (i < length)
                {
                    this.pArray[i] = aValue[i];
                    i++;
                }
                while (i < ELDENIA_FK_LEN_DESFIRE_KEY_VALUE)
                {
                    this.pArray[i] = 0;
                    i++;
                }
                result = true;
            }
            return result;
        }
    }

    /// <summary>
    /// 9 equals the designator byte plus the 8-byte value. The designator starts at 1.
    /// </summary>
    public class ELDENIA_FK_ICLASS_KEY
    {
        public const int ELDENIA_FK_LEN_ICLASS_KEY = 9;
        public byte keyDesignator;
        public ELDENIA_FK_ICLASS_KEY_VALUE pKeyValue;

        public ELDENIA_FK_ICLASS_KEY()
        {
            this.keyDesignator = 1;
            this.pKeyValue = new ELDENIA_FK_ICLASS_KEY_VALUE();
        }
    }

    /// <summary>
    /// Eight-byte counterpart of the DESFire value class, with the same stop-at-first-mismatch
    /// compare, copy-out and zero-padding set rules.
    /// </summary>
    public class ELDENIA_FK_ICLASS_KEY_VALUE
    {
        public const int ELDENIA_FK_LEN_ICLASS_KEY_VALUE = 8;
        public byte[] pArray;

        public ELDENIA_FK_ICLASS_KEY_VALUE()
        {
            byte[] array = new byte[ELDENIA_FK_LEN_ICLASS_KEY_VALUE];
            this.pArray = array;
            int i = 0;
            do
            {
                array[i] = 0;
                i++;
            }
            while (i < ELDENIA_FK_LEN_ICLASS_KEY_VALUE);
        }

        public bool IsEquivalentTo(ELDENIA_FK_ICLASS_KEY_VALUE spKeyValue)
        {
            int i = 0;
            bool equal = true;
            while (i < ELDENIA_FK_LEN_ICLASS_KEY_VALUE)
            {
                equal = this.pArray[i] == spKeyValue.pArray[i];
                i++;
                if (!equal)
                {
                    break;
                }
            }
            return equal;
        }

        public byte[] GetValue()
        {
            int i = 0;
            byte[] buffer = new byte[ELDENIA_FK_LEN_ICLASS_KEY_VALUE];
            do
            {
                buffer[i] = this.pArray[i];
                i++;
            }
            while (i < ELDENIA_FK_LEN_ICLASS_KEY_VALUE);
            return buffer;
        }

        /// <summary>
        /// Example: a 3-byte value is stored as those 3 bytes followed by 5 zeros and returns true.
        /// Nine or more bytes return false.
        /// </summary>
        public bool SetValue(byte[] aValue)
        {
            bool result = false;
            int length = aValue.Length;
            if (length <= ELDENIA_FK_LEN_ICLASS_KEY_VALUE)
            {
                int i = 0;
                while (i < length)
                {
                    this.pArray[i] = aValue[i];
                    i++;
                }
                while (i < ELDENIA_FK_LEN_ICLASS_KEY_VALUE)
                {
                    this.pArray[i] = 0;
                    i++;
                }
                result = true;
            }
            return result;
        }
    }

    /// <summary>
    /// Starts with designator 1, keyType MIFARE_READ_KEY_A and a cleared 6-byte value.
    /// </summary>
    public class ELDENIA_FK_MIFARE_KEY
    {
        public const int ELDENIA_FK_LEN_MIFARE_KEY = 8;
        public byte keyDesignator;
        public ELDENIA_FK_MIFARE_KEY_TYPE keyType;
        public ELDENIA_FK_MIFARE_KEY_VALUE pKeyValue;

        public ELDENIA_FK_MIFARE_KEY()
        {
            this.keyDesignator = 1;
            this.keyType = ELDENIA_FK_MIFARE_KEY_TYPE.MIFARE_READ_KEY_A;
            this.pKeyValue = new ELDENIA_FK_MIFARE_KEY_VALUE();
        }
    }

    /// <summary>
    /// Six-byte key value with the same compare, copy and padding rules as the other key-value
    /// classes.
    /// </summary>
    public class ELDENIA_FK_MIFARE_KEY_VALUE
    {
        public const int ELDENIA_FK_LEN_MIFARE_KEY_VALUE = 6;
        public byte[] pArray;

        public ELDENIA_FK_MIFARE_KEY_VALUE()
        {
            byte[] array = new byte[ELDENIA_FK_LEN_MIFARE_KEY_VALUE];
            this.pArray = array;
            int i = 0;
            do
            {
                array[i] = 0;
                i++;
            }
            while (i < ELDENIA_FK_LEN_MIFARE_KEY_VALUE);
        }

        public bool IsEquivalentTo(ELDENIA_FK_MIFARE_KEY_VALUE spKeyValue)
        {
            int i = 0;
            bool equal = true;
            while (i < ELDENIA_FK_LEN_MIFARE_KEY_VALUE)
            {
                equal = this.pArray[i] == spKeyValue.pArray[i];
                i++;
                if (!equal)
                {
                    break;
                }
            }
            return equal;
        }

        public byte[] GetValue()
        {
            int i = 0;
            byte[] buffer = new byte[ELDENIA_FK_LEN_MIFARE_KEY_VALUE];
            do
            {
                buffer[i] = this.pArray[i];
                i++;
            }
            while (i < ELDENIA_FK_LEN_MIFARE_KEY_VALUE);
            return buffer;
        }

        /// <summary>
        /// A 6-byte input fills the array with no padding left over. A 7-byte input returns false.
        /// </summary>
        public bool SetValue(byte[] aValue)
        {
            bool result = false;
            int length = aValue.Length;
            if (length <= ELDENIA_FK_LEN_MIFARE_KEY_VALUE)
            {
                int i = 0;
                while (i < length)
                {
                    this.pArray[i] = aValue[i];
                    i++;
                }
                while (i < ELDENIA_FK_LEN_MIFARE_KEY_VALUE)
                {
                    this.pArray[i] = 0;
                    i++;
                }
                result = true;
            }
            return result;
        }
    }

    /// <summary>
    /// Setup block of 256 bytes (0x100), 88 of them (0x58) reserved. It is kept mostly as typed
    /// fields plus a raw buffer from Rdrdef.@new that Dispose frees.
    /// </summary>
    public class ELDENIA_FK_SETUP
    {
        public const int ELDENIA_FK_LEN_SETUP = 0x100;
        public const int ELDENIA_FK_LEN_SETUP_RESERVED = 0x58;
        /// <summary>
        /// The constructor sets this to 256, the full setup length.
        /// </summary>
        public ushort setupDataLen;
        public ELDENIA_FK_PASSWORD[] passwords;
        public ushort threshold;
        public byte idLength;
        public ELDENIA_SEC_FINGER_MODE secondaryFingerMode;
        public byte numberOfTries;
        public ushort autoResumeTimeout;
        public ELDENIA_FK_READY_STRING readyStr;
        public ELDENIA_BEEPER_ENABLE_TYPE beeperEnable;
        public ELDENIA_EXT_LED_TYPE extLED;
        public ELDENIA_EXT_BELL_TYPE extBell;
        public byte readerAddr;
        public ELDENIA_FK_COMM_TYPE commType;
        public ELDENIA_FK_BAUD_TYPE baudRate;
        public ELDENIA_IP_ADDR ipAddress;
        public ELDENIA_IP_ADDR subnetMask;
        public ushort facilityCode;
        public ELDENIA_FK_OUTPUT_MODE_TYPE outputMode;
        public ushort cardSynthFmt;
        public ushort cardOutFmt;
        public ELDENIA_FK_CARD_IN_FMT_ARRAY pCardInFmts;
        public byte idOverflowOption;
        public byte idUnknownOption;
        public byte bioRejectOption;
        public byte duressOption;
        public ushort idUnknownValue;
        public ushort bioRejectValue;
        public ushort duressValue;
        public ELDENIA_IP_ADDR pGatewayAddr;
        public ushort siteCode;
        public ushort companyCode;
        public uint expiry;
        public ushort issueCode;
        public byte iClassFormat;
        public byte iClassCompression;
        public ELDENIA_FK_ICLASS_APP_SCREEN16 piClassApp16Screen;
        public ELDENIA_FK_ICLASS_APP_SCREEN2 piClassApp2Screen;
        public ELDENIA_FK_DESFIRE_COMPRESSION DESFireCompression;
        public ELDENIA_FK_DESFIRE_COMMUNICATION DESFireCommunication;
        public ELDENIA_FK_DESFIRE_CARDTYPE DESFireCardType;
        public ELDENIA_FK_MIFARE_TYPE DX2400Type;
        public ELDENIA_FK_MIFARESTD_COMPRESSION MifareStdCompression;
        public byte MifareUseMAD;
        public ushort lockOpenTimeout;
        /// <summary>
        /// The constructor allocates 256 bytes here but writes nothing into them.
        /// </summary>
        public unsafe byte* raw;

        /// <summary>
        /// Creates the passwords, ready string, IP addresses, card formats, screens and the
        /// 256-byte raw buffer, so no member is null.
        /// </summary>
        public unsafe ELDENIA_FK_SETUP()
        {
            this.setupDataLen = ELDENIA_FK_LEN_SETUP;
            // Every slot up to ELDENIA_FK_MAX_PASSWORDS gets its own password object, so
            // IsEquivalentTo never meets a null slot in a freshly built setup.
            this.passwords = new ELDENIA_FK_PASSWORD[ELDENIA_FK_PASSWORD.ELDENIA_FK_MAX_PASSWORDS];
            for (int i = 0; i < ELDENIA_FK_PASSWORD.ELDENIA_FK_MAX_PASSWORDS; i++)
            {
                this.passwords[i] = new ELDENIA_FK_PASSWORD();
            }
            this.readyStr = new ELDENIA_FK_READY_STRING();
            this.ipAddress = new ELDENIA_IP_ADDR();
            this.subnetMask = new ELDENIA_IP_ADDR();
            this.pGatewayAddr = new ELDENIA_IP_ADDR();
            this.pCardInFmts = new ELDENIA_FK_CARD_IN_FMT_ARRAY();
            this.piClassApp16Screen = new ELDENIA_FK_ICLASS_APP_SCREEN16();
            this.piClassApp2Screen = new ELDENIA_FK_ICLASS_APP_SCREEN2();
            this.raw = (byte*) Rdrdef.@new(ELDENIA_FK_LEN_SETUP);
        }

        /// <summary>
        /// Returns false at the first password slot that differs, then checks the remaining fields
        /// in one &amp;&amp; chain that stops at the first inequality. setupDataLen and raw take no
        /// part, so setups whose raw bytes differ can still compare equal. Every nested object on
        /// both sides must be non-null.
        /// </summary>
        public bool IsEquivalentTo(ELDENIA_FK_SETUP spSetup)
        {
            // The do-while reads slot 0 before testing the bound, so ELDENIA_FK_MAX_PASSWORDS must
            // be at least 1.
            int i = 0;
            do
            {
                if (!this.passwords[i].IsEquivalentTo(spSetup.passwords[i]))
                {
                    return false;
                }
                i++;
            }
            while (i < ELDENIA_FK_PASSWORD.ELDENIA_FK_MAX_PASSWORDS);
            return this.threshold == spSetup.threshold
                && this.idLength == spSetup.idLength
                && this.secondaryFingerMode == spSetup.secondaryFingerMode
                && this.numberOfTries == spSetup.numberOfTries
                && this.autoResumeTimeout == spSetup.autoResumeTimeout
                && this.readyStr.IsEquivalentTo(spSetup.readyStr)
                && this.extLED == spSetup.extLED
                && this.extBell == spSetup.extBell
                && this.readerAddr == spSetup.readerAddr
                && this.commType == spSetup.commType
                && this.baudRate == spSetup.baudRate
                && this.ipAddress.IsEquivalentTo(spSetup.ipAddress)
                && this.subnetMask.IsEquivalentTo(spSetup.subnetMask)
                && this.facilityCode == spSetup.facilityCode
                && this.outputMode == spSetup.outputMode
                && this.cardSynthFmt == spSetup.cardSynthFmt
                && this.cardOutFmt == spSetup.cardOutFmt
                && this.pCardInFmts.IsEquivalentTo(spSetup.pCardInFmts)
                && this.idOverflowOption == spSetup.idOverflowOption
                && this.idUnknownOption == spSetup.idUnknownOption
                && this.bioRejectOption == spSetup.bioRejectOption
                && this.duressOption == spSetup.duressOption
                && this.idUnknownValue == spSetup.idUnknownValue
                && this.bioRejectValue == spSetup.bioRejectValue
                && this.duressValue == spSetup.duressValue
                && this.beeperEnable == spSetup.beeperEnable
                && this.pGatewayAddr.IsEquivalentTo(spSetup.pGatewayAddr)
                && this.siteCode == spSetup.siteCode
                && this.companyCode == spSetup.companyCode
                && this.expiry == spSetup.expiry
                && this.issueCode == spSetup.issueCode
                && this.iClassFormat == spSetup.iClassFormat
                && this.iClassCompression == spSetup.iClassCompression
                && this.piClassApp16Screen.IsEquivalentTo(spSetup.piClassApp16Screen)
                && this.piClassApp2Screen.IsEquivalentTo(spSetup.piClassApp2Screen)
                && this.DESFireCompression == spSetup.DESFireCompression
                && this.DESFireCommunication == spSetup.DESFireCommunication
                && this.DESFireCardType == spSetup.DESFireCardType
                && this.DX2400Type == spSetup.DX2400Type
                && this.MifareStdCompression == spSetup.MifareStdCompression
                && this.MifareUseMAD == spSetup.MifareUseMAD
                && this.lockOpenTimeout == spSetup.lockOpenTimeout;
        }

        /// <summary>
        /// raw is reset to null, so calling Dispose twice frees the buffer once.
        /// </summary>
        public unsafe void Dispose()
        {
            byte* raw = this.raw;
            if (raw != null)
            {
                Rdrdef.delete(raw);
                this.raw = null;
            }
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// 5 bytes: the enable byte plus two 2-byte counters. The constructor starts it enabled with
    /// both counts at zero.
    /// </summary>
    public class ELDENIA_FK_SMARTCARD_AUTO_UPDATES
    {
        public const int ELDENIA_FK_LEN_SMARTCARD_AUTO_UPDATES = 5;
        public byte enable;
        public ushort cardCount;
        public ushort dayCount;

        public ELDENIA_FK_SMARTCARD_AUTO_UPDATES()
        {
            this.enable = 1;
            this.cardCount = 0;
            this.dayCount = 0;
        }
    }

    /// <summary>
    /// 800-byte template in a Rdrdef.@new buffer, cleared on construction.
    /// </summary>
    public class ELDENIA_FK_TEMPLATE
    {
        public unsafe byte* str;
        public const int ELDENIA_LEN_FK_TEMPLATE = 800;

        public unsafe ELDENIA_FK_TEMPLATE()
        {
            this.str = (byte*) Rdrdef.@new(ELDENIA_LEN_FK_TEMPLATE);
            int i = 0;
            do
            {
                this.str[i] = 0;
                i++;
            }
            while (i < ELDENIA_LEN_FK_TEMPLATE);
        }

        /// <summary>
        /// Allocates a new cleared buffer and copies all 800 bytes over it. The clone owns that
        /// buffer and must be disposed separately.
        /// </summary>
        public unsafe ELDENIA_FK_TEMPLATE Clone()
        {
            ELDENIA_FK_TEMPLATE clone = new ELDENIA_FK_TEMPLATE();
            int i = 0;
            byte* str = clone.str;
            do
            {
                str[i] = this.str[i];
                i++;
            }
            while (i < ELDENIA_LEN_FK_TEMPLATE);
            return clone;
        }

        /// <summary>
        /// A null spTemplate is ignored. Otherwise all 800 bytes are overwritten, and both buffers
        /// must still be allocated.
        /// </summary>
        public unsafe void Copy(ELDENIA_FK_TEMPLATE spTemplate)
        {
            if (spTemplate != null)
            {
                int i = 0;
                do
                {
                    this.str[i] = spTemplate.str[i];
                    i++;
                }
                while (i < ELDENIA_LEN_FK_TEMPLATE);
            }
        }

        /// <summary>
        /// Frees str and clears it, so the object must not be used after this call.
        /// </summary>
        public unsafe void Dispose()
        {
            byte* str = this.str;
            if (str != null)
            {
                Rdrdef.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Copies all 800 bytes into a new managed array, so str must not have been freed by
        /// Dispose.
        /// </summary>
        public unsafe byte[] Get()
        {
            byte[] buffer = new byte[ELDENIA_LEN_FK_TEMPLATE];
            int i = 0;
            do
            {
                buffer[i] = this.str[i];
                i++;
            }
            while (i < ELDENIA_LEN_FK_TEMPLATE);
            return buffer;
        }

        /// <summary>
        /// Unlike the key SetValue methods, only an exact 800-byte array is accepted: 799 or 801
        /// bytes return false and change nothing. Null throws on Length.
        /// </summary>
        public unsafe bool Set(byte[] aTemplate)
        {
            bool result = false;
            if (aTemplate.Length == ELDENIA_LEN_FK_TEMPLATE)
            {
                int i = 0;
                do
                {
                    this.str[i] = aTemplate[i];
                    i++;
                }
                while (i < ELDENIA_LEN_FK_TEMPLATE);
                result = true;
            }
            return result;
        }
    }

    /// <summary>
    /// One header plus two templates: 1646 = 46 header bytes (0x2e) + 2 × 800 template bytes.
    /// </summary>
    public class ELDENIA_FK_USER
    {
        public const int ELDENIA_NUM_TEMPLATES = 2;
        public ELDENIA_FK_USER_HEADER pUserHeader;
        public ELDENIA_FK_TEMPLATE[] pUserTemplate;
        /// <summary>
        /// Declared static int rather than const, so it can be reassigned at run time. Nothing here
        /// recomputes it from its parts.
        /// </summary>
        public static int ELDENIA_LEN_FK_USER = 1646;

        public ELDENIA_FK_USER()
        {
            this.pUserHeader = new ELDENIA_FK_USER_HEADER();
            this.pUserTemplate = new ELDENIA_FK_TEMPLATE[ELDENIA_NUM_TEMPLATES];
            int i = 0;
            do
            {
                // Each template allocates its own buffer. This class has no Dispose, so every
                // template must be disposed individually by whoever releases the user.
                this.pUserTemplate[i] = new ELDENIA_FK_TEMPLATE();
                i++;
            }
            while (i < ELDENIA_NUM_TEMPLATES);
        }
    }

    /// <summary>
    /// 46-byte (0x2e) user header.
    /// </summary>
    public class ELDENIA_FK_USER_HEADER
    {
        public const int ELDENIA_LEN_FK_USER_HEADER = 0x2e;
        public ushort seqNum;
        public ELDENIA_FK_ID pID;
        public bool bIsDirty;
        public bool bIsNoFingerEnroll;
        public bool bSecondFingerIsDuress;
        public byte templateCount;
        public byte threshold;
        public byte authority;
        public byte timezone;
        public ELDENIA_FK_DATE_TIME pEffective;
        public ELDENIA_FK_DATE_TIME pExpires;

        public ELDENIA_FK_USER_HEADER()
        {
            // seqNum starts at 0xffff. templateCount starts at 2, the same number as
            // ELDENIA_FK_USER.ELDENIA_NUM_TEMPLATES, although that constant is not referenced
            // here.
            this.seqNum = 0xffff;
            this.pID = new ELDENIA_FK_ID();
            this.bIsDirty = false;
            this.bIsNoFingerEnroll = false;
            this.bSecondFingerIsDuress = false;
            this.templateCount = 2;
            this.threshold = 0;
            this.authority = 0;
            this.timezone = 0;
            // Each date-time allocates its own buffer, and the header has no Dispose, so
            // pEffective and pExpires must be disposed by the caller.
            this.pEffective = new ELDENIA_FK_DATE_TIME();
            this.pExpires = new ELDENIA_FK_DATE_TIME();
            // Effective is the local time at construction. Expires is DateTime.MinValue, stored as
            // year 1 (bytes 0x00 0x01), month 1, day 1, 00:00:00.
            DateTime now = DateTime.Now;
            this.pEffective.SetDateTime(now);
            this.pExpires.SetDateTime(DateTime.MinValue);
        }
    }

    /// <summary>
    /// Wiegand format with two 84-byte (0x54) buffers from Rdrdef.@new, grid and mapping, which the
    /// constructor clears together.
    /// </summary>
    public class ELDENIA_FK_WIEGAND_FORMAT
    {
        public ushort formatNum;
        public ELDENIA_FK_WIEGAND_FORMAT_NAME pFormatName;
        public byte flags;
        public byte bitCount;
        public unsafe byte* grid;
        public unsafe byte* mapping;
        public const int ELDENIA_MAX_WIEGAND_FORMAT_LEN = 0x54;
        public const int ELDENIA_WIEGAND_FORMAT_MSG_DATA_LEN = 0xc2;

        public unsafe ELDENIA_FK_WIEGAND_FORMAT()
        {
            this.pFormatName = new ELDENIA_FK_WIEGAND_FORMAT_NAME();
            this.grid = (byte*) Rdrdef.@new(ELDENIA_MAX_WIEGAND_FORMAT_LEN);
            this.mapping = (byte*) Rdrdef.@new(ELDENIA_MAX_WIEGAND_FORMAT_LEN);
            int i = 0;
            do
            {
                this.grid[i] = 0;
                this.mapping[i] = 0;
                i++;
            }
            while (i < ELDENIA_MAX_WIEGAND_FORMAT_LEN);
        }

        /// <summary>
        /// Always returns all 84 grid bytes as a copy, whatever bitCount holds.
        /// </summary>
        public unsafe byte[] GetGrid()
        {
            byte[] buffer = new byte[ELDENIA_MAX_WIEGAND_FORMAT_LEN];
            int i = 0;
            do
            {
                buffer[i] = this.grid[i];
                i++;
            }
            while (i < ELDENIA_MAX_WIEGAND_FORMAT_LEN);
            return buffer;
        }

        public unsafe byte[] GetMapping()
        {
            byte[] buffer = new byte[ELDENIA_MAX_WIEGAND_FORMAT_LEN];
            int i = 0;
            do
            {
                buffer[i] = this.mapping[i];
                i++;
            }
            while (i < ELDENIA_MAX_WIEGAND_FORMAT_LEN);
            return buffer;
        }

        /// <summary>
        /// Frees grid and mapping one at a time and nulls each, so a repeated call frees nothing.
        /// </summary>
        public unsafe void Dispose()
        {
            byte* grid = this.grid;
            if (grid != null)
            {
                Rdrdef.delete(grid);
                this.grid = null;
            }
            byte* mapping = this.mapping;
            if (mapping != null)
            {
                Rdrdef.delete(mapping);
                this.mapping = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Shorter arrays are zero-padded to 84 bytes: 26 input bytes fill positions 0 to 25 and
        /// zero 26 to 83. More than 84 bytes return false with grid unchanged, and null throws on
        /// Length.
        /// </summary>
        public unsafe bool SetGrid(byte[] aGrid)
        {
            bool result = false;
            int length = aGrid.Length;
            if (length <= ELDENIA_MAX_WIEGAND_FORMAT_LEN)
            {
                int i = 0;
                while (i < length)
                {
                    this.grid[i] = aGrid[i];
                    i++;
                }
                while (i < ELDENIA_MAX_WIEGAND_FORMAT_LEN)
                {
                    this.grid[i] = 0;
                    i++;
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Same copy, padding and rejection rules as SetGrid, applied to mapping.
        /// </summary>
        public unsafe bool SetMapping(byte[] aMapping)
        {
            bool result = false;
            int length = aMapping.Length;
            if (length <= ELDENIA_MAX_WIEGAND_FORMAT_LEN)
            {
                int i = 0;
                while (i < length)
                {
                    this.mapping[i] = aMapping[i];
                    i++;
                }
                while (i < ELDENIA_MAX_WIEGAND_FORMAT_LEN)
                {
                    this.mapping[i] = 0;
                    i++;
                }
                result = true;
            }
            return result;
        }
    }

    /// <summary>
    /// Its 21-byte (0x15) name length is a static field, not a const, so it can be reassigned.
    /// </summary>
    public class ELDENIA_FK_WIEGAND_FORMAT_NAME : ELDENIA_FK_VERSION_ID
    {
        public static int ELDENIA_FK_WIEGAND_FORMAT_NAME_LEN = 0x15;
    }
}
