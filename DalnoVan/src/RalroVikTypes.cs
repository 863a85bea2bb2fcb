using System;
using System.Runtime.InteropServices;

namespace DalnoVan {
namespace RdrAccess {
//==========
// ELDENIA_RAW_DATA
public class ELDENIA_RAW_DATA : ELDENIA_ID
{
}

//==========
// ELDENIA_DATALOG
/**
 * @brief Structure for providing the full complement of entried for a reader datalog
 */
public class ELDENIA_DATALOG
{
    // a DATACOD field of data who's format is ACL_HEX maps
    //	to the name rawData1, and so forth.
    /// @brief Address from reader
    ///
	public byte address;
    /// @brief Timedate of this record
    /// 
	public ELDENIA_TIME_DATE pTimestamp;
    /// @brief Field's format
    /// 
	public ELDENIA_DATALOG_FORMAT format;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_RAW_DATA pRawData1;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_RAW_DATA pRawData2;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_ID pOperand;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_ID pOperator;
    /// @brief A reader value, valid depending on format
    /// 
	public ushort newThreshold;
    /// @brief A reader value, valid depending on format
    /// 
	public byte taCode;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_BCD_4 pDepartment;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_BCD_4 pMenuData;
    /// @brief A reader value, valid depending on format
    /// 
	public byte bitNumber;
    /// @name Union Flag:ELDENIA_EVENT_FORMAT
    /// @brief A reader value, valid depending "Union ELDENIA_EVENT_FORMAT"
    /// 
	public int languageChanged;
	public int dateFormatChanged;

	public int linePowerLost;
	public int linePowerRestored;
	public int switchedToDaylightSavings;
	public int switchedFromDaylightSavings;

	public int unitWasReset;
	public ELDENIA_BCD_4 pResetCause;
	public int forcedColdBoot;
	public int forcedWarmBoot;
	public int forcedReboot;

	public int warmBoot;
	public int coldBoot;
	public byte bootStatus;
	public int auxIn1Asserted;
	public int auxIn2Asserted;

	public int globalRestrictionsTurnedOn;
	public int globalRestrictionsTurnedOff;
	public int userDatabaseSaved;
	public int userDatabaseRestored;
	public int lockSetupChanged;

	/// <summary>
	/// The nested holders are allocated up front so every reference field is non-null on a fresh
	/// record; scalar fields start at zero, and address, format and bootStatus are left at their
	/// defaults.
	/// </summary>
	public ELDENIA_DATALOG()
	{
		pTimestamp = new ELDENIA_TIME_DATE();
		pRawData1 = new ELDENIA_RAW_DATA();
		pRawData2 = new ELDENIA_RAW_DATA();
		pOperand = new ELDENIA_ID();
		pOperator = new ELDENIA_ID();
		pDepartment = new ELDENIA_BCD_4();
		pResetCause = new ELDENIA_BCD_4();
		pMenuData = new ELDENIA_BCD_4();
		//
		newThreshold = 0;
		taCode = 0;
		bitNumber = 0;
		//
		languageChanged = 0;
		dateFormatChanged = 0;
		//
		linePowerLost = 0;
		linePowerRestored = 0;
		switchedToDaylightSavings = 0;
		switchedFromDaylightSavings = 0;
		//
		unitWasReset = 0;
		forcedColdBoot = 0;
		forcedWarmBoot = 0;
		forcedReboot = 0;
		warmBoot = 0;
		coldBoot = 0;
		//
		auxIn1Asserted = 0;
		auxIn2Asserted = 0;
		globalRestrictionsTurnedOn = 0;
		globalRestrictionsTurnedOff = 0;
		userDatabaseSaved = 0;
		userDatabaseRestored = 0;
		lockSetupChanged = 0;
	}

	/// <summary>
	/// Only suppresses finalization; the nested holders are not released here.
	/// </summary>
	public void Dispose()
	{
		GC.SuppressFinalize(this);
	}
}

//==========
// STR_OF_IP_DYNAMIC
/**
* @brief Reader Ethernet related settings for communications between reader and host.
*/
public partial class ELDENIA_IP_ADDR
{
	/// <summary>
	/// An IPv4 address is always four bytes; IsEquivalentTo compares exactly this many.
	/// </summary>
	public const int ELDENIA_LEN_IP_ADDR = 4;
	/// @brief Buffer for local IP address component
    public unsafe byte* ipAddr;

	/// <summary>
	/// The buffer lives in unmanaged memory and is zero-filled here because AllocHGlobal does not
	/// clear it. It is freed only by Dispose, so callers must dispose each instance.
	/// </summary>
	public unsafe ELDENIA_IP_ADDR()
	{
		int i;
		//
		ipAddr = (byte*)Marshal.AllocHGlobal(ELDENIA_LEN_IP_ADDR).ToPointer();
		for (i = 0;i < ELDENIA_LEN_IP_ADDR;i++)
			ipAddr[i] = 0;
	}
	/**
		Compares the IP addresses of two ELDENIA_IP_ADDR instances.
	*/
    [return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool IsEquivalentTo(ELDENIA_IP_ADDR spAddr)
	{
		uint index;
		byte* a, b;
		bool result;
		//
		b = spAddr.ipAddr;
		a = ipAddr;
		index = 0;
		do
		{
			if ((a[index] != b[index]))
				break;
			++index;
		} while (index < ELDENIA_LEN_IP_ADDR);
		result = (ELDENIA_LEN_IP_ADDR == index);
		return(result);
	}
    //
	public unsafe void Dispose()
	{
		byte* a;

		// ipAddr is cleared after freeing, so a second Dispose frees nothing again.
		a = ipAddr;
		if (a != null)
			Marshal.FreeHGlobal(new IntPtr(a));
		ipAddr = null;
		GC.SuppressFinalize(this);
	}
}

//==========
// ELDENIA_PUSHED_DATALOG
/**
* @brief Structure for providing the full complement of entried for a reader datalog
*/
public class ELDENIA_PUSHED_DATALOG
{
    /// @brief Auto Incrimenting Unique ID
    ///
	public ushort tID;
	// a DATACOD field of data who's format is ACL_HEX maps
	//	to the name rawData1, and so forth.
    /// @brief Address from reader
    ///
	public byte address;
    /// @brief Timedate of this record
    /// 
	public ELDENIA_TIME_DATE pTimestamp;
    /// @brief Field's format
    /// 
	public ELDENIA_DATALOG_FORMAT format;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_RAW_DATA pRawData1;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_RAW_DATA pRawData2;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_ID pOperand;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_ID pOperator;
    /// @brief A reader value, valid depending on format
    /// 
	public ushort newThreshold;
    /// @brief A reader value, valid depending on format
    /// 
	public byte taCode;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_BCD_4 pDepartment;
    /// @brief A reader value, valid depending on format
    /// 
	public ELDENIA_BCD_4 pMenuData;
    /// @brief A reader value, valid depending on format
    /// 
	public byte bitNumber;
    /// @name Union Flag:ELDENIA_EVENT_FORMAT
    /// @brief A reader value, valid depending "Union ELDENIA_EVENT_FORMAT"
    /// 
	public int languageChanged;
	public int dateFormatChanged;

	public int linePowerLost;
	public int linePowerRestored;
	public int switchedToDaylightSavings;
	public int switchedFromDaylightSavings;

	public int unitWasReset;
	public ELDENIA_BCD_4 pResetCause;
	public int forcedColdBoot;
	public int forcedWarmBoot;
	public int forcedReboot;

	public int warmBoot;
	public int coldBoot;
	public byte bootStatus;
	public int auxIn1Asserted;
	public int auxIn2Asserted;

	public int globalRestrictionsTurnedOn;
	public int globalRestrictionsTurnedOff;
	public int userDatabaseSaved;
	public int userDatabaseRestored;
	public int lockSetupChanged;

	/// <summary>
	/// Same initialization rule as ELDENIA_DATALOG: nested holders are always non-null, and tID starts
	/// at zero.
	/// </summary>
	public ELDENIA_PUSHED_DATALOG()
	{
		pTimestamp = new ELDENIA_TIME_DATE();
		pRawData1 = new ELDENIA_RAW_DATA();
		pRawData2 = new ELDENIA_RAW_DATA();
		pOperand = new ELDENIA_ID();
		pOperator = new ELDENIA_ID();
		pDepartment = new ELDENIA_BCD_4();
		pResetCause = new ELDENIA_BCD_4();
		pMenuData = new ELDENIA_BCD_4();
		//
		newThreshold = 0;
		taCode = 0;
		bitNumber = 0;
		//
		languageChanged = 0;
		dateFormatChanged = 0;
		//
		linePowerLost = 0;
		linePowerRestored = 0;
		switchedToDaylightSavings = 0;
		switchedFromDaylightSavings = 0;
		//
		unitWasReset = 0;
		forcedColdBoot = 0;
		forcedWarmBoot = 0;
		forcedReboot = 0;
		warmBoot = 0;
		coldBoot = 0;
		//
		auxIn1Asserted = 0;
		auxIn2Asserted = 0;
		globalRestrictionsTurnedOn = 0;
		globalRestrictionsTurnedOff = 0;
		userDatabaseSaved = 0;
		userDatabaseRestored = 0;
		lockSetupChanged = 0;
	}

	public void Dispose()
	{
		GC.SuppressFinalize(this);
	}
}

//==========
// STR_OF_CARET
public class ELDENIA_CARET
{
	/// @brief Reader's Cloud Enable
    public byte pushEnable;

	/// @brief Part of ELDENIA_LEN_IP_ADDR character buffer
    public byte pushHostIPaddr1;
	/// @brief Part of ELDENIA_LEN_IP_ADDR character buffer
    public byte pushHostIPaddr2;
	/// @brief Part of ELDENIA_LEN_IP_ADDR character buffer
    public byte pushHostIPaddr3;
	/// @brief Part of ELDENIA_LEN_IP_ADDR character buffer
    public byte pushHostIPaddr4;
    
	/// @brief Reader's Cloud Host Port
	public ushort pushHostPort;

	/// @brief Reader's Cloud Datalog push rate
    public byte pushFrequency;
	/// @brief Reader's Cloud Ack Timeout
    public byte pushACKTimeout;
    /// @brief Reader's Cloud Retry Time
	public byte pushRetryPeriod;
	/// @brief Reader's Cloud Protocol in use
    public byte pushTransportProtocol;
}

//==========
// STR_OF_PUSH_STATUS
public class ELDENIA_PUSH_STATUS 
{
	/// @brief bit-mapped uint8 status for Reader's Cloud
	///
	public byte pushStat;
	/// @brief uint8 indicating last upload error
	///
	public byte lastError;
}

//==========
// STR_OF_GET_DATALOG_INDEX
public class ELDENIA_GET_DATALOG_INDEX 
{
    /// <summary>
    /// Head and tail positions of the reader datalog, as reported by the reader.
    /// </summary>
    public ushort head;

    public ushort tail;
}

}//end namespace RdrAccess
}//end namespace DalnoVan
