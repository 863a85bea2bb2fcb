#define UNSAFE
#pragma warning disable 1591
using System;

namespace DalnoVan.RdrAccess
{
	/// <summary>
	/// CEldeniaStatus class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaStatus : CEldeniaRspData
	{
		protected ELDENIA_STATUS s = null;

		/// <summary>
		/// The value passed to base is the payload length for this response, 3 here; each response
		/// class passes its own fixed size.
		/// </summary>
		public CEldeniaStatus(
			ELDENIA_STATUS _s)
			: base(3)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaStatus

		public override void Verify()
		{
		} // Verify

		private static int Bit(byte b, ELDENIA_MONSTAT mask)
		{
			return (b & (int) mask) != 0 ? 1 : 0;
		}

		/// <summary>
		/// sysStat0, sysStat1 and monStat, then each flag from its bit (ELDENIA_MONSTAT).
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			byte s0 = this.GetByte();
			byte s1 = this.GetByte();
			byte mon = this.GetByte();
			if (s != null)
			{
				s.sysStat0 = s0;
				s.sysStat1 = s1;
				s.monStat = mon;
				s.h_read = Bit(s0, ELDENIA_MONSTAT.ELDENIA_SYS_STAT0_H_READ);
				s.led1 = Bit(s0, ELDENIA_MONSTAT.ELDENIA_SYS_STAT0_LED1);
				s.led2 = Bit(s0, ELDENIA_MONSTAT.ELDENIA_SYS_STAT0_LED2);
				s.led3 = Bit(s0, ELDENIA_MONSTAT.ELDENIA_SYS_STAT0_LED3);
				s.led4 = Bit(s0, ELDENIA_MONSTAT.ELDENIA_SYS_STAT0_LED4);
				s.any_key = Bit(s0, ELDENIA_MONSTAT.ELDENIA_SYS_STAT0_ANY_KEY);
				s.aux_out1 = Bit(s0, ELDENIA_MONSTAT.ELDENIA_SYS_STAT0_AUX_OUT1);
				s.aux_out2 = Bit(s0, ELDENIA_MONSTAT.ELDENIA_SYS_STAT0_AUX_OUT2);
				s.res_sys = Bit(s1, ELDENIA_MONSTAT.ELDENIA_SYS_STAT1_RES_SYS);
				s.verify_rdy = Bit(s1, ELDENIA_MONSTAT.ELDENIA_SYS_STAT1_VERIFY_RDY);
				s.rslts_rdy = Bit(s1, ELDENIA_MONSTAT.ELDENIA_SYS_STAT1_RSLTS_RDY);
				s.failed_cmd = Bit(s1, ELDENIA_MONSTAT.ELDENIA_SYS_STAT1_FAILED_CMD);
				s.dlog_rdy = Bit(s1, ELDENIA_MONSTAT.ELDENIA_SYS_STAT1_DLOG_RDY);
				s.id_nim = Bit(s1, ELDENIA_MONSTAT.ELDENIA_SYS_STAT1_ID_NIM);
				s.cmd_bsy = Bit(s1, ELDENIA_MONSTAT.ELDENIA_SYS_STAT1_CMD_BSY);
				s.kp_id = Bit(s1, ELDENIA_MONSTAT.ELDENIA_SYS_STAT1_KP_ID);
				s.tmpr_st = Bit(mon, ELDENIA_MONSTAT.ELDENIA_MON_STAT_TMPR_ST);
				s.aux_in2 = Bit(mon, ELDENIA_MONSTAT.ELDENIA_MON_STAT_AUX_IN2);
				s.door_st = Bit(mon, ELDENIA_MONSTAT.ELDENIA_MON_STAT_DOOR_ST);
				s.aux_st = Bit(mon, ELDENIA_MONSTAT.ELDENIA_MON_STAT_AUX_ST);
				s.aux_in1 = Bit(mon, ELDENIA_MONSTAT.ELDENIA_MON_STAT_AUX_IN1);
				s.rex_st = Bit(mon, ELDENIA_MONSTAT.ELDENIA_MON_STAT_REX_ST);
				s.auxo_st = Bit(mon, ELDENIA_MONSTAT.ELDENIA_MON_STAT_AUXO_ST);
				s.lock_st = Bit(mon, ELDENIA_MONSTAT.ELDENIA_MON_STAT_LOCK_ST);
			}
			return 1;
		}

		public static CEldeniaStatus GetNewInstance() {
			return new CEldeniaStatus(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaPDatalog class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaPDatalog : CEldeniaRspData
	{
		protected ELDENIA_PUSHED_DATALOG s = null;

		/// <summary>
		/// A pushed datalog has a 20-byte payload.
		/// </summary>
		public CEldeniaPDatalog(
			ELDENIA_PUSHED_DATALOG _s)
			: base(20)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaPDatalog

		public override void Verify()
		{
		} // Verify

		/// <summary>
		/// tID, then the 18-byte datalog of CEldeniaDatalog.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			ushort tID = this.GetWord();
			ELDENIA_DATALOG d = new ELDENIA_DATALOG();
			new CEldeniaDatalog(d).FromBinary(this.p);
			if (s != null)
			{
				s.tID = tID;
				s.address = d.address;
				s.pTimestamp = d.pTimestamp;
				s.format = d.format;
				s.pRawData1 = d.pRawData1;
				s.pRawData2 = d.pRawData2;
				s.pOperand = d.pOperand;
				s.pOperator = d.pOperator;
				s.newThreshold = d.newThreshold;
				s.taCode = d.taCode;
				s.pDepartment = d.pDepartment;
				s.pMenuData = d.pMenuData;
				s.bitNumber = d.bitNumber;
				s.languageChanged = d.languageChanged;
				s.dateFormatChanged = d.dateFormatChanged;
				s.linePowerLost = d.linePowerLost;
				s.linePowerRestored = d.linePowerRestored;
				s.switchedToDaylightSavings = d.switchedToDaylightSavings;
				s.switchedFromDaylightSavings = d.switchedFromDaylightSavings;
				s.unitWasReset = d.unitWasReset;
				s.pResetCause = d.pResetCause;
				s.forcedColdBoot = d.forcedColdBoot;
				s.forcedWarmBoot = d.forcedWarmBoot;
				s.forcedReboot = d.forcedReboot;
				s.warmBoot = d.warmBoot;
				s.coldBoot = d.coldBoot;
				s.bootStatus = d.bootStatus;
				s.auxIn1Asserted = d.auxIn1Asserted;
				s.auxIn2Asserted = d.auxIn2Asserted;
				s.globalRestrictionsTurnedOn = d.globalRestrictionsTurnedOn;
				s.globalRestrictionsTurnedOff = d.globalRestrictionsTurnedOff;
				s.userDatabaseSaved = d.userDatabaseSaved;
				s.userDatabaseRestored = d.userDatabaseRestored;
				s.lockSetupChanged = d.lockSetupChanged;
			}
			return 1;
		}

		public static CEldeniaPDatalog GetNewInstance() {
			return new CEldeniaPDatalog(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaPStatus class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaPStatus : CEldeniaRspData
	{
		protected ELDENIA_PUSH_STATUS s = null;

		/// <summary>
		/// A pushed status has a 2-byte payload.
		/// </summary>
		public CEldeniaPStatus(
			ELDENIA_PUSH_STATUS _s)
			: base(2)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaPStatus

		public override void Verify()
		{
		} // Verify

		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			byte pushStat = this.GetByte();
			byte lastError = this.GetByte();
			if (s != null)
			{
				s.pushStat = pushStat;
				s.lastError = lastError;
			}
			return 1;
		}

		public static CEldeniaPStatus GetNewInstance() {
			return new CEldeniaPStatus(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaCaret class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaCaret : CEldeniaRspData
	{
		protected ELDENIA_CARET s = null;

		/// <summary>
		/// A caret response has an 11-byte payload.
		/// </summary>
		public CEldeniaCaret(
			ELDENIA_CARET _s)
			: base(11)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaCaret

		public override void Verify()
		{
		} // Verify

		/// <summary>
		/// The same 11 bytes as CEldeniaPushHostInfo, which decodes them.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			ELDENIA_PUSH_HOST_INFO h = new ELDENIA_PUSH_HOST_INFO();
			new CEldeniaPushHostInfo(h).FromBinary(b);
			if (s != null)
			{
				s.pushEnable = h.pushEnable;
				s.pushHostIPaddr1 = h.pushHostIPaddr1;
				s.pushHostIPaddr2 = h.pushHostIPaddr2;
				s.pushHostIPaddr3 = h.pushHostIPaddr3;
				s.pushHostIPaddr4 = h.pushHostIPaddr4;
				s.pushHostPort = h.pushHostPort;
				s.pushFrequency = h.pushFrequency;
				s.pushACKTimeout = h.pushACKTimeout;
				s.pushRetryPeriod = h.pushRetryPeriod;
				s.pushTransportProtocol = h.pushTransportProtocol;
			}
			return 1;
		}

		public static CEldeniaCaret GetNewInstance() {
			return new CEldeniaCaret(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaGetDatalogIndex class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaGetDatalogIndex : CEldeniaRspData
	{
		protected ELDENIA_GET_DATALOG_INDEX s = null;

		/// <summary>
		/// The get-datalog-index response has a 4-byte payload.
		/// </summary>
		public CEldeniaGetDatalogIndex(
			ELDENIA_GET_DATALOG_INDEX _s)
			: base(4)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaGetDatalogIndex

		public override void Verify()
		{
		} // Verify

		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			ushort head = this.GetWord();
			ushort tail = this.GetWord();
			if (s != null)
			{
				s.head = head;
				s.tail = tail;
			}
			return 1;
		}

		public static CEldeniaGetDatalogIndex GetNewInstance() {
			return new CEldeniaGetDatalogIndex(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaDatalog class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaDatalog : CEldeniaRspData
	{
		protected ELDENIA_DATALOG s = null;

		/// <summary>
		/// A datalog is passed with length 0 here, unlike the pushed datalog's 20.
		/// </summary>
		public CEldeniaDatalog(
			ELDENIA_DATALOG _s)
			: base(0)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaDatalog

		public override void Verify()
		{
		} // Verify

		/// <summary>
		/// Which fields the 10-byte union carries for a format: 1 operand and operator IDs, 2
		/// operand, T&amp;A code and its 4-digit data, 3 operand and threshold or score, 4 the bit
		/// number, 5 the event flags, reset cause and boot status, 0 the two raw values.
		/// </summary>
		private static int UnionKind(ELDENIA_DATALOG_FORMAT f)
		{
			switch (f)
			{
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_USER_ENROLLED:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_USER_REMOVED:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_SUPERVISOR_OVERRIDE:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_USER_ADDED_FROM_CARD:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_REJ_OVERRIDE_CHANGED:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_AUTH_LEVEL_CHANGED:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_USER_TIME_ZONE_CHANGED:
					return 1;
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_IDENTITY_UNKNOWN:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_EXIT_GRANTED:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_ACCESS_DENIED:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_IDENTITY_VERIFIED:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_AMNESTY_PUNCH_GRANTED:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_ACCESS_REFUSED_TZ:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_DURESS_ALARM:
					return 2;
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_SCORE_IS:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_REJECT_THRESHOLD_SET:
					return 3;
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_AUX_INPUT_ON:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_AUX_OUTPUT_ON:
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_AUX_OUTPUT_OFF:
					return 4;
				case ELDENIA_DATALOG_FORMAT.ELDENIA_DLF_EXT_DATALOGS:
					return 5;
				default:
					return 0;
			}
		}

		/// <summary>
		/// The event flags from bits 0 to 18, in declared order.
		/// </summary>
		private void SetEvents(uint m)
		{
			s.languageChanged = (int) (m & 1);
			s.dateFormatChanged = (int) (m >> 1 & 1);
			s.linePowerLost = (int) (m >> 2 & 1);
			s.linePowerRestored = (int) (m >> 3 & 1);
			s.switchedToDaylightSavings = (int) (m >> 4 & 1);
			s.switchedFromDaylightSavings = (int) (m >> 5 & 1);
			s.unitWasReset = (int) (m >> 6 & 1);
			s.forcedColdBoot = (int) (m >> 7 & 1);
			s.forcedWarmBoot = (int) (m >> 8 & 1);
			s.forcedReboot = (int) (m >> 9 & 1);
			s.warmBoot = (int) (m >> 10 & 1);
			s.coldBoot = (int) (m >> 11 & 1);
			s.auxIn1Asserted = (int) (m >> 12 & 1);
			s.auxIn2Asserted = (int) (m >> 13 & 1);
			s.globalRestrictionsTurnedOn = (int) (m >> 14 & 1);
			s.globalRestrictionsTurnedOff = (int) (m >> 15 & 1);
			s.userDatabaseSaved = (int) (m >> 16 & 1);
			s.userDatabaseRestored = (int) (m >> 17 & 1);
			s.lockSetupChanged = (int) (m >> 18 & 1);
		}

		/// <summary>
		/// address, time (6), format, then the 10-byte union chosen by the format: 18 bytes.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				return 1;
			}
			s.address = this.GetByte();
			this.Get(s.pTimestamp);
			s.format = (ELDENIA_DATALOG_FORMAT) this.GetByte();
			switch (UnionKind(s.format))
			{
				case 1:
					this.Get(s.pOperand.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
					this.Get(s.pOperator.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
					break;
				case 2:
					this.Get(s.pOperand.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
					s.taCode = this.GetByte();
					this.Get(s.taCode == (byte) ELDENIA_DATALOG_DATA_TYPE.ELDENIA_DATA_DEPARTMENT ? s.pDepartment.pBCD : s.pMenuData.pBCD, 4);
					break;
				case 3:
					this.Get(s.pOperand.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
					s.newThreshold = this.GetWord();
					this.Get(null, 3);
					break;
				case 4:
					s.bitNumber = this.GetByte();
					this.Get(null, 9);
					break;
				case 5:
					this.SetEvents(this.GetLong());
					this.Get(s.pResetCause.pBCD, 4);
					s.bootStatus = this.GetByte();
					this.Get(null, 1);
					break;
				default:
					this.Get(s.pRawData1.pBCD, 5);
					this.Get(s.pRawData2.pBCD, 5);
					break;
			}
			return 1;
		}

		public static CEldeniaDatalog GetNewInstance() {
			return new CEldeniaDatalog(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaExtSetup class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaExtSetup : CEldeniaRspData
	{
		protected ELDENIA_EXT_SETUP_DATA s = null;

		/// <summary>
		/// Extended setup uses a 128-byte payload, the same size as the plain setup.
		/// </summary>
		public CEldeniaExtSetup(
			ELDENIA_EXT_SETUP_DATA _s)
			: base(128)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaExtSetup

		public override void Verify()
		{
			// Both auxiliary output times are limited to 0 to 9999, matching the four-digit limit
			// the setup times use.
			if (s.pAux1.time < 0 || s.pAux1.time > 9999)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.pAux2.time < 0 || s.pAux2.time > 9999)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// Each auxiliary output time zone must be a valid zone index no greater than
			// ELDENIA_LAST_TZ.
			if (s.pAux1.tz > (byte) ELDENIA_CONST.ELDENIA_LAST_TZ)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.pAux2.tz > (byte) ELDENIA_CONST.ELDENIA_LAST_TZ)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The serial mode is bounded by ELDENIA_MIXED_SERIAL_MODE, which this check treats as the
			// highest mode.
			if (s.serMode > (byte) ELDENIA_CONST.ELDENIA_MIXED_SERIAL_MODE)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}
		} // Verify

		/// <summary>
		/// The aux event flags as one word, a bit each (ELDENIA_AUX_EVENT_FLAG_MAP order).
		/// </summary>
		private static ushort AuxMask(ELDENIA_AUX_EVENT_FLAGS f)
		{
			int[] flags = { f.tamper, f.tzviol, f.idref, f.duress, f.auxin1, f.auxin2, f.door, f.tryagain,
				f.f1key, f.f2key, f.power, f.unlock, f.auxkpd };
			int mask = 0;
			for (int i = 0; i < flags.Length; i++)
			{
				if (flags[i] != 0)
				{
					mask |= 1 << i;
				}
			}
			return (ushort) mask;
		}

		private static void SetAux(ELDENIA_AUX_EVENT_FLAGS f, ushort m)
		{
			f.tamper = m & 1;
			f.tzviol = m >> 1 & 1;
			f.idref = m >> 2 & 1;
			f.duress = m >> 3 & 1;
			f.auxin1 = m >> 4 & 1;
			f.auxin2 = m >> 5 & 1;
			f.door = m >> 6 & 1;
			f.tryagain = m >> 7 & 1;
			f.f1key = m >> 8 & 1;
			f.f2key = m >> 9 & 1;
			f.power = m >> 10 & 1;
			f.unlock = m >> 11 & 1;
			f.auxkpd = m >> 12 & 1;
		}

		private void PutAux(ELDENIA_AUX_OUTPUT_SETUP a)
		{
			this.Put(AuxMask(a.pFlags));
			this.Put(a.time);
			this.Put((byte) a.pClear.onverified);
			this.Put(a.tz);
		}

		private void GetAux(ELDENIA_AUX_OUTPUT_SETUP a)
		{
			SetAux(a.pFlags, this.GetWord());
			a.time = this.GetWord();
			a.pClear.onverified = this.GetByte();
			a.tz = this.GetByte();
		}

		/// <summary>
		/// Fields in declared order (51 bytes), the rest of the 128 reserved; raw keeps the whole
		/// reply.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				return 1;
			}
			if (s.raw != null)
			{
				Buffer.MemoryCopy(b, s.raw, 128, 128);
			}
			this.Get(s.pReadyStr.str, ELDENIA_READY_STRING.ELDENIA_LEN_READY_STR);
			s.serMode = this.GetByte();
			SetAux(s.pAux0Flags, this.GetWord());
			this.GetAux(s.pAux1);
			this.GetAux(s.pAux2);
			s.hpDlogFlag = this.GetByte();
			s.timeScale = this.GetByte();
			s.auxKpdCtrl = this.GetByte();
			s.langType = (ELDENIA_LANGUAGE) this.GetByte();
			s.dateFmt = (ELDENIA_DATE_FORMAT) this.GetByte();
			s.ringCount = this.GetByte();
			s.ringTimeout = this.GetByte();
			s.ringDelay = this.GetByte();
			s.defFKMasks = this.GetWord();
			s.ruleFlag = this.GetByte();
			s.enableTAStandoff = this.GetByte();
			s.enable_PwL5Menu = this.GetByte();
			s.out4C1 = this.GetByte();
			s.out4C2 = this.GetByte();
			s.out4C3 = this.GetByte();
			s.taSO1 = this.GetByte();
			s.taSO2 = this.GetByte();
			s.taSO3 = this.GetByte();
			s.taBC1 = this.GetByte();
			s.taBC2 = this.GetByte();
			s.taBC3 = this.GetByte();
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(128);
				return 1;
			}
			this.Put(s.pReadyStr.str, ELDENIA_READY_STRING.ELDENIA_LEN_READY_STR);
			this.Put(s.serMode);
			this.Put(AuxMask(s.pAux0Flags));
			this.PutAux(s.pAux1);
			this.PutAux(s.pAux2);
			this.Put((byte) s.hpDlogFlag);
			this.Put(s.timeScale);
			this.Put(s.auxKpdCtrl);
			this.Put((byte) s.langType);
			this.Put((byte) s.dateFmt);
			this.Put(s.ringCount);
			this.Put(s.ringTimeout);
			this.Put(s.ringDelay);
			this.Put(s.defFKMasks);
			this.Put(s.ruleFlag);
			this.Put(s.enableTAStandoff);
			this.Put(s.enable_PwL5Menu);
			this.Put(s.out4C1);
			this.Put(s.out4C2);
			this.Put(s.out4C3);
			this.Put(s.taSO1);
			this.Put(s.taSO2);
			this.Put(s.taSO3);
			this.Put(s.taBC1);
			this.Put(s.taBC2);
			this.Put(s.taBC3);
			this.Skip((ushort) (128 - this.count));
			return 1;
		}

		public static CEldeniaExtSetup GetNewInstance() {
			return new CEldeniaExtSetup(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaSetup class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaSetup : CEldeniaRspData
	{
		protected ELDENIA_SETUP_DATA s = null;

		public CEldeniaSetup(
			ELDENIA_SETUP_DATA _s)
			: base(128)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaSetup

		/// <summary>
		/// Each of the five passwords is limited to six decimal digits, 0 to 999999; the FK setup
		/// allows eight digits instead.
		/// </summary>
		public override void Verify()
		{
			// The index runs from 0 to 4, so the passwords array must hold at least five entries
			// or an index exception is thrown.
			if (s.passwords[0] > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.passwords[1] > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.passwords[2] > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.passwords[3] > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.passwords[4] > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The threshold is bounded above by ELDENIA_HIGH_TH, so every threshold level up to the
			// highest one is accepted.
			if (s.threshold > (ushort) ELDENIA_CONST.ELDENIA_HIGH_TH)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// Aux timeout, lock time and shunt time are each held to four decimal digits, 0 to
			// 9999.
			if (s.auxTimeout < 0 || s.auxTimeout > 9999)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.lockTime < 0 || s.lockTime > 9999)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.shuntTime < 0 || s.shuntTime > 9999)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The reader address must fit in one byte, 0 to 255.
			if (s.readerAddress < 0 || s.readerAddress > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The facility code is held to 0 to 9999.
			if (s.facilityCode < 0 || s.facilityCode > 9999)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The ID length may be 0 to 24 here; the FK setup allows up to 255.
			if (s.idLength < 0 || s.idLength > 24)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// Unlock and aux time zones must each be a zone index no greater than ELDENIA_LAST_TZ.
			if (s.unlockTimeZone > (byte) ELDENIA_CONST.ELDENIA_LAST_TZ)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.auxTimeZone > (byte) ELDENIA_CONST.ELDENIA_LAST_TZ)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The duress character may not exceed ELDENIA_DURESS_CHAR_MAX_CHAR.
			if (s.duressCharacter > (byte) ELDENIA_CONST.ELDENIA_DURESS_CHAR_MAX_CHAR)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The number of tries may not exceed ELDENIA_NUM_TRIES_3.
			if (s.numberOfTries > (byte) ELDENIA_CONST.ELDENIA_NUM_TRIES_3)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// Daylight-saving start and stop fields are checked only against fixed maxima; month
			// 0, day 0 and a February 31 still pass.
			if (s.pDlsOn.month > 12)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.pDlsOn.day > 31)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.pDlsOn.hour > 23)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.pDlsOn.minute > 59)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.pDlsOff.month > 12)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.pDlsOff.day > 31)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.pDlsOff.hour > 23)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.pDlsOff.minute > 59)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}
		} // Verify

		/// <summary>
		/// Fields in declared order, flags as one byte each, the five passwords last (104 bytes);
		/// the rest of the 128 is reserved and raw keeps the whole reply.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				return 1;
			}
			if (s.raw != null)
			{
				Buffer.MemoryCopy(b, s.raw, 128, 128);
			}
			s.threshold = this.GetWord();
			s.auxFlag = this.GetByte();
			s.auxTimeout = this.GetWord();
			s.printFlag = this.GetByte();
			s.statusFlag = this.GetByte();
			s.auxAlarmFlagD = this.GetByte();
			s.auxAlarmFlagA = this.GetByte();
			s.auxAlarmFlagI = this.GetByte();
			s.auxAlarmFlagT = this.GetByte();
			s.auxAlarmFlagP = this.GetByte();
			s.lockTime = this.GetWord();
			s.shuntTime = this.GetWord();
			s.networkBaudIndex = (ELDENIA_BAUD) this.GetByte();
			s.printerBaudIndex = (ELDENIA_BAUD) this.GetByte();
			s.readerAddress = this.GetByte();
			s.facilityCode = this.GetWord();
			s.operatingMode = (ELDENIA_OPERATING_MODE) this.GetByte();
			s.outputMode = (ELDENIA_OUTPUT_MODE) this.GetByte();
			s.beeperFlag = this.GetByte();
			s.idLength = this.GetByte();
			s.accountingMode = this.GetByte();
			s.unlockTimeZone = this.GetByte();
			s.auxTimeZone = this.GetByte();
			s.auxDuressFlag = this.GetByte();
			s.duressCharacter = this.GetByte();
			s.numberOfTries = this.GetByte();
			this.Get(s.pDlsOn);
			this.Get(s.pDlsOff);
			s.display12Hour = this.GetByte();
			for (int i = 0; i < 5; i++)
			{
				this.Get(s.passwords[i].pwd, ELDENIA_PASSWORD.ELDENIA_LEN_PASSWORD);
			}
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(128);
				return 1;
			}
			this.Put(s.threshold);
			this.Put((byte) s.auxFlag);
			this.Put(s.auxTimeout);
			this.Put((byte) s.printFlag);
			this.Put((byte) s.statusFlag);
			this.Put((byte) s.auxAlarmFlagD);
			this.Put((byte) s.auxAlarmFlagA);
			this.Put((byte) s.auxAlarmFlagI);
			this.Put((byte) s.auxAlarmFlagT);
			this.Put((byte) s.auxAlarmFlagP);
			this.Put(s.lockTime);
			this.Put(s.shuntTime);
			this.Put((byte) s.networkBaudIndex);
			this.Put((byte) s.printerBaudIndex);
			this.Put(s.readerAddress);
			this.Put(s.facilityCode);
			this.Put((byte) s.operatingMode);
			this.Put((byte) s.outputMode);
			this.Put((byte) s.beeperFlag);
			this.Put(s.idLength);
			this.Put(s.accountingMode);
			this.Put(s.unlockTimeZone);
			this.Put(s.auxTimeZone);
			this.Put((byte) s.auxDuressFlag);
			this.Put(s.duressCharacter);
			this.Put(s.numberOfTries);
			this.Put(s.pDlsOn);
			this.Put(s.pDlsOff);
			this.Put((byte) s.display12Hour);
			for (int i = 0; i < 5; i++)
			{
				this.Put(s.passwords[i].pwd, ELDENIA_PASSWORD.ELDENIA_LEN_PASSWORD);
			}
			this.Skip((ushort) (128 - this.count));
			return 1;
		}

		public static CEldeniaSetup GetNewInstance() {
			return new CEldeniaSetup(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaTimeZoneTable class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaTimeZoneTable : CEldeniaRspData
	{
		protected ELDENIA_TIME_ZONE_TABLE s = null;

		/// <summary>
		/// The table payload is 720 bytes, passed as a fixed length.
		/// </summary>
		public CEldeniaTimeZoneTable(
			ELDENIA_TIME_ZONE_TABLE _s)
			: base(720)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaTimeZoneTable

		public override void Verify()
		{
			// Checks 60 time zones with 4 intervals each, so the arrays must hold at least that
			// many or an index exception is thrown.
			for (int i = 0; i < ELDENIA_TIME_ZONE_TABLE.ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS; ++i)
			{
				for (int j = 0; j < ELDENIA_TIME_ZONE_ELEMENT.ELDENIA_NUM_TIME_ZONE_INTERVALS; ++j)
				{
					ELDENIA_TIME_ZONE_INTERVAL sInt = s.timeZone[i].ptzInterval[j];

					// Start and stop are minutes of the day, 0 to 1439; for example 1439 is 23:59.
					// The order of start and stop is not checked.
					if (sInt.start < 0 || sInt.start > 1439)
					{
						throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
					}

					if (sInt.stop < 0 || sInt.stop > 1439)
					{
						throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
					}
				} // for
			} // for
		} // Verify

		/// <summary>
		/// 60 zones x 4 intervals x (start, stop, days of week): 720 bytes. Holidays are not sent.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			for (int i = 0; i < ELDENIA_TIME_ZONE_TABLE.ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS; ++i)
			{
				for (int j = 0; j < ELDENIA_TIME_ZONE_ELEMENT.ELDENIA_NUM_TIME_ZONE_INTERVALS; ++j)
				{
					byte start = this.GetByte();
					byte stop = this.GetByte();
					byte dow = this.GetByte();
					if (s != null)
					{
						s.timeZone[i].SetInterval(j + 1, start, stop, dow);
					}
				}
			}
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(720);
				return 1;
			}
			for (int i = 0; i < ELDENIA_TIME_ZONE_TABLE.ELDENIA_NUM_TIME_ZONE_TABLE_ITEMS; ++i)
			{
				for (int j = 0; j < ELDENIA_TIME_ZONE_ELEMENT.ELDENIA_NUM_TIME_ZONE_INTERVALS; ++j)
				{
					ELDENIA_TIME_ZONE_INTERVAL sInt = s.timeZone[i].ptzInterval[j];
					this.Put(sInt.start);
					this.Put(sInt.stop);
					this.Put(sInt.dowMask);
				}
			}
			return 1;
		}

		public static CEldeniaTimeZoneTable GetNewInstance() {
			return new CEldeniaTimeZoneTable(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaUserRecord class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaUserRecord : CEldeniaRspData
	{
		protected ELDENIA_USER_RECORD s = null;

		/// <summary>
		/// A user record has a 16-byte payload.
		/// </summary>
		public CEldeniaUserRecord(
			ELDENIA_USER_RECORD _s)
			: base(ELDENIA_USER_RECORD.ELDENIA_LEN_USER_REC)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaUserRecord

		public override void Verify()
		{
			// The user ID is limited to six decimal digits, the same bound the ID-and-UDF classes
			// use.
			if (s.pID > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.timeZone > (byte) ELDENIA_CONST.ELDENIA_LAST_TZ)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The authority level may not exceed ELDENIA_LAST_AUTHORITY.
			if ((byte) s.authorityLevel > (byte) ELDENIA_CONST.ELDENIA_LAST_AUTHORITY)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The per-user reject threshold shares the ELDENIA_HIGH_TH upper bound with the setup
			// threshold.
			if (s.rejectThreshold > (ushort) ELDENIA_CONST.ELDENIA_HIGH_TH)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}
		} // Verify

		/// <summary>
		/// ID (5 BCD), template (9), authority level, time zone: 16 bytes.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				return 1;
			}
			this.Get(s.pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
			this.Get(s.pTemplateVector.str, ELDENIA_TEMPLATE.ELDENIA_LEN_TEMPLATE);
			s.authorityLevel = (ELDENIA_AUTHORITY_LEVEL) this.GetByte();
			s.timeZone = this.GetByte();
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(ELDENIA_USER_RECORD.ELDENIA_LEN_USER_REC);
				return 1;
			}
			this.Put(s.pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
			this.Put(s.pTemplateVector.str, ELDENIA_TEMPLATE.ELDENIA_LEN_TEMPLATE);
			this.Put((byte) s.authorityLevel);
			this.Put(s.timeZone);
			return 1;
		}

		public static CEldeniaUserRecord GetNewInstance() {
			return new CEldeniaUserRecord(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaSetDatalogIndex class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaSetDatalogIndex : CEldeniaRspData
	{
		protected ELDENIA_SET_DATALOG_INDEX s = null;

		public CEldeniaSetDatalogIndex(
			ELDENIA_SET_DATALOG_INDEX _s)
			: base(ELDENIA_SET_DATALOG_INDEX.ELDENIA_LEN_SET_DATALOG_INDEX)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaSetDatalogIndex

		public override void Verify()
		{
		} // Verify

		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			ushort head = this.GetWord();
			if (s != null)
			{
				s.head = head;
			}
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			this.Put(s == null ? (ushort) 0 : s.head);
			return 1;
		}

		public static CEldeniaSetDatalogIndex GetNewInstance() {
			return new CEldeniaSetDatalogIndex(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaPushHostInfo class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaPushHostInfo : CEldeniaRspData
	{
		protected ELDENIA_PUSH_HOST_INFO s = null;

		public CEldeniaPushHostInfo(
			ELDENIA_PUSH_HOST_INFO _s)
			: base(ELDENIA_PUSH_HOST_INFO.ELDENIA_LEN_PUSH_HOST_INFO)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaPushHostInfo

		public override void Verify()
		{
		} // Verify

		/// <summary>
		/// enable, IP x4, port, frequency, ACK timeout, retry period, protocol: 11 bytes.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				return 1;
			}
			s.pushEnable = this.GetByte();
			s.pushHostIPaddr1 = this.GetByte();
			s.pushHostIPaddr2 = this.GetByte();
			s.pushHostIPaddr3 = this.GetByte();
			s.pushHostIPaddr4 = this.GetByte();
			s.pushHostPort = this.GetWord();
			s.pushFrequency = this.GetByte();
			s.pushACKTimeout = this.GetByte();
			s.pushRetryPeriod = this.GetByte();
			s.pushTransportProtocol = this.GetByte();
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(ELDENIA_PUSH_HOST_INFO.ELDENIA_LEN_PUSH_HOST_INFO);
				return 1;
			}
			this.Put(s.pushEnable);
			this.Put(s.pushHostIPaddr1);
			this.Put(s.pushHostIPaddr2);
			this.Put(s.pushHostIPaddr3);
			this.Put(s.pushHostIPaddr4);
			this.Put(s.pushHostPort);
			this.Put(s.pushFrequency);
			this.Put(s.pushACKTimeout);
			this.Put(s.pushRetryPeriod);
			this.Put(s.pushTransportProtocol);
			return 1;
		}

		public static CEldeniaPushHostInfo GetNewInstance() {
			return new CEldeniaPushHostInfo(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaTimeDate class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaTimeDate : CEldeniaRspData
	{
		protected ELDENIA_TIME_DATE s = null;

		/// <summary>
		/// Time and date use a 6-byte payload.
		/// </summary>
		public CEldeniaTimeDate(
			ELDENIA_TIME_DATE _s)
			: base(6)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaTimeDate

		public override void Verify()
		{
			// Only the time fields are checked; the date fields are passed through unchecked.
			if (s.hour > 23)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.minute > 59)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.second > 59)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}
		} // Verify

		/// <summary>
		/// second, minute, hour, day, month, year: 6 bytes, the same for hand and finger readers.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			this.Get(s == null ? new ELDENIA_TIME_DATE() : s);
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			this.Put(s == null ? new ELDENIA_TIME_DATE() : s);
			return 1;
		}

		public static CEldeniaTimeDate GetNewInstance() {
			return new CEldeniaTimeDate(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaFKReaderInfo class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaFKReaderInfo : CEldeniaRspData
	{
		protected ELDENIA_FK_READER_INFO s = null;

		/// <summary>
		/// FK reader info and FK setup both use a 256-byte payload.
		/// </summary>
		public CEldeniaFKReaderInfo(
			ELDENIA_FK_READER_INFO _s)
			: base(ELDENIA_FK_READER_INFO.ELDENIA_FK_LEN_READER_INFO)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaFKReaderInfo

		public override void Verify()
		{
		} // Verify

		/// <summary>
		/// Big-endian fields in order (113 bytes, the rest reserved). A shorter reply reads as if
		/// padded with zeros.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			byte* buf = stackalloc byte[ELDENIA_FK_READER_INFO.ELDENIA_FK_LEN_READER_INFO];
			int n = (this.rspLen == 0 || this.rspLen > ELDENIA_FK_READER_INFO.ELDENIA_FK_LEN_READER_INFO) ? ELDENIA_FK_READER_INFO.ELDENIA_FK_LEN_READER_INFO : this.rspLen;
			Buffer.MemoryCopy(b, buf, ELDENIA_FK_READER_INFO.ELDENIA_FK_LEN_READER_INFO, n);
			this.Init(buf);
			if (s == null)
			{
				return 1;
			}
			s.readerInfoLen = this.GetWordBE();
			s.fkModel = (ELDENIA_FK_MODEL) this.GetByte();
			s.memoryConfig = (ELDENIA_FK_MEM_CONFIG) this.GetByte();
			this.Get(s.pPromDate.pStr, ELDENIA_FK_PROM_DATE.ELDENIA_FK_PROM_DATE_LEN);
			this.Get(s.pfkModelName.pStr, ELDENIA_FK_MODEL_NAME.ELDENIA_FK_MODEL_NAME_LEN);
			s.serialNumber = this.GetLongBE();
			s.userCapacity = this.GetWordBE();
			s.usersEnrolled = this.GetWordBE();
			s.sensorType = (ELDENIA_FK_SENSOR_TYPE) this.GetByte();
			s.maxUserTemplateCount = this.GetByte();
			s.templateSize = this.GetWordBE();
			s.sensorMemoryConfig = (ELDENIA_FK_SENSOR_MEMORY_CONFIG) this.GetByte();
			this.Get(s.pSensorFirmwareVersion.pStr, ELDENIA_FK_VERSION_ID.ELDENIA_FK_VERSION_ID_LEN);
			this.Get(s.pMACAddress.pAddr, ELDENIA_FK_MAC_ADDR.ELDENIA_FK_MAC_ADDR_LEN);
			s.boardRevison = this.GetByte();
			s.userDatabaseVersion = this.GetWordBE();
			s.ethernetEnabled = this.GetByte();
			this.Get(s.pBootLoaderVersion.pStr, ELDENIA_FK_VERSION_ID.ELDENIA_FK_VERSION_ID_LEN);
			s.language = (ELDENIA_LANGUAGE) this.GetByte();
			s.accessOuputType = (ELDENIA_FK_ACCESS_OUTPUT_TYPE) this.GetByte();
			return 1;
		}

		public static CEldeniaFKReaderInfo GetNewInstance() {
			return new CEldeniaFKReaderInfo(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaReaderInfo class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaReaderInfo : CEldeniaRspData
	{
		protected ELDENIA_READER_INFO s = null;

		/// <summary>
		/// Reader info uses a 102-byte payload.
		/// </summary>
		public CEldeniaReaderInfo(
			ELDENIA_READER_INFO _s)
			: base(102)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaReaderInfo

		public override void Verify()
		{
		} // Verify

		/// <summary>
		/// Keeps the whole 102 bytes in raw, then the fields in order; the bytes after UNumExtByte
		/// are reserved.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				return 1;
			}
			if (s.raw != null)
			{
				Buffer.MemoryCopy(b, s.raw, 102, 102);
			}
			s.model = (ELDENIA_MODEL) this.GetByte();
			s.memory = (ELDENIA_MEMORY_OPTIONS) this.GetByte();
			this.Get(s.pPromDate.str, ELDENIA_PROM_DATE.ELDENIA_LEN_PROM_DATE);
			this.Get(s.pPromName.str, ELDENIA_PROM_NAME.ELDENIA_LEN_PROM_NAME);
			s.sn = this.GetLong();
			s.snp = this.GetByte();
			s.userCap = this.GetWord();
			s.dlogCap = this.GetWord();
			s.usersEnrolled = this.GetWord();
			s.dlogsPresent = this.GetWord();
			this.Get(s.pConfig.str, ELDENIA_CONFIG_TEXT.ELDENIA_LEN_CONFIG_TEXT);
			s.adaptorType = (ELDENIA_ADAPTOR_TYPE) this.GetByte();
			s.altProm = this.GetByte();
			s.UCapExtByte = this.GetByte();
			s.UNumExtByte = this.GetByte();
			return 1;
		}

		public static CEldeniaReaderInfo GetNewInstance() {
			return new CEldeniaReaderInfo(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaFKSetup class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKWiegandFormat" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaFKSetup : CEldeniaRspData
	{
		protected ELDENIA_FK_SETUP s = null;

		public CEldeniaFKSetup(
			ELDENIA_FK_SETUP _s)
			: base(ELDENIA_FK_SETUP.ELDENIA_FK_LEN_SETUP)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaFKSetup

		public override void Verify()
		{
			// FK setup passwords may have up to eight decimal digits, 0 to 99999999, two digits
			// more than in the plain setup.
			if (s.passwords[0] > 99999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.passwords[1] > 99999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.passwords[2] > 99999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.passwords[3] > 99999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.passwords[4] > 99999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.threshold > (ushort) ELDENIA_CONST.ELDENIA_HIGH_TH)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// These 255 limits hold the values to one byte wherever the field type itself could be
			// larger.
			if (s.idLength > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if ((byte) s.secondaryFingerMode > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_2ND_M)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.numberOfTries > (byte) ELDENIA_CONST.ELDENIA_FK_NUM_TRIES_3)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.autoResumeTimeout > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.readyStr > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_READY_STR)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if ((byte) s.beeperEnable > (byte) ELDENIA_CONST.ELDENIA_ENABLED)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if ((byte) s.extLED > (byte) ELDENIA_CONST.ELDENIA_LAST_FUNC1)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if ((byte) s.extBell > (byte) ELDENIA_CONST.ELDENIA_LAST_FUNC1)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.readerAddr > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if ((byte) s.commType > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_COMM)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if ((byte) s.baudRate > (byte) ELDENIA_CONST.ELDENIA_BAUD_230400)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// Each IP address and subnet mask octet must be 0 to 255; all four octets of each are
			// checked.
			if (s.ipAddress[0] > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.ipAddress[1] > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.ipAddress[2] > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.ipAddress[3] > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.subnetMask[0] > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.subnetMask[1] > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.subnetMask[2] > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.subnetMask[3] > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if ((byte) s.outputMode > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_OM)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The four reaction options share the single upper bound ELDENIA_LAST_TYPE.
			if (s.idOverflowOption > (byte) ELDENIA_CONST.ELDENIA_LAST_TYPE)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.idUnknownOption > (byte) ELDENIA_CONST.ELDENIA_LAST_TYPE)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.bioRejectOption > (byte) ELDENIA_CONST.ELDENIA_LAST_TYPE)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.duressOption > (byte) ELDENIA_CONST.ELDENIA_LAST_TYPE)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The iClass format and compression are each bounded by their own last constant.
			if (s.iClassFormat > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_ICLASS_FORMAT)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.iClassCompression > (byte) ELDENIA_CONST.ELDENIA_LAST_IC_COMP)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}
		} // Verify

		/// <summary>
		/// Big-endian fields in declared order (168 bytes) and 88 reserved: 256 bytes; raw keeps
		/// the whole reply.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				return 1;
			}
			if (s.raw != null)
			{
				Buffer.MemoryCopy(b, s.raw, ELDENIA_FK_SETUP.ELDENIA_FK_LEN_SETUP, ELDENIA_FK_SETUP.ELDENIA_FK_LEN_SETUP);
			}
			s.setupDataLen = this.GetWordBE();
			for (int i = 0; i < ELDENIA_FK_PASSWORD.ELDENIA_FK_MAX_PASSWORDS; i++)
			{
				this.Get(s.passwords[i].pwd, ELDENIA_FK_PASSWORD.ELDENIA_FK_LEN_PASSWORD);
			}
			s.threshold = this.GetWordBE();
			s.idLength = this.GetByte();
			s.secondaryFingerMode = (ELDENIA_SEC_FINGER_MODE) this.GetByte();
			s.numberOfTries = this.GetByte();
			s.autoResumeTimeout = this.GetWordBE();
			this.Get(s.readyStr.str, ELDENIA_FK_READY_STRING.ELDENIA_FK_LEN_READY_STR);
			s.beeperEnable = (ELDENIA_BEEPER_ENABLE_TYPE) this.GetByte();
			s.extLED = (ELDENIA_EXT_LED_TYPE) this.GetByte();
			s.extBell = (ELDENIA_EXT_BELL_TYPE) this.GetByte();
			s.readerAddr = this.GetByte();
			s.commType = (ELDENIA_FK_COMM_TYPE) this.GetByte();
			s.baudRate = (ELDENIA_FK_BAUD_TYPE) this.GetByte();
			this.Get(s.ipAddress.ipAddr, ELDENIA_IP_ADDR.ELDENIA_LEN_IP_ADDR);
			this.Get(s.subnetMask.ipAddr, ELDENIA_IP_ADDR.ELDENIA_LEN_IP_ADDR);
			s.facilityCode = this.GetWordBE();
			s.outputMode = (ELDENIA_FK_OUTPUT_MODE_TYPE) this.GetByte();
			s.cardSynthFmt = this.GetWordBE();
			s.cardOutFmt = this.GetWordBE();
			for (int i = 0; i < ELDENIA_FK_CARD_IN_FMT_ARRAY.ELDENIA_FK_CARD_FMT_ARRAY_LEN; i++)
			{
				s.pCardInFmts.pCardFmt[i] = this.GetWordBE();
			}
			s.idOverflowOption = this.GetByte();
			s.idUnknownOption = this.GetByte();
			s.bioRejectOption = this.GetByte();
			s.duressOption = this.GetByte();
			s.idUnknownValue = this.GetWordBE();
			s.bioRejectValue = this.GetWordBE();
			s.duressValue = this.GetWordBE();
			this.Get(s.pGatewayAddr.ipAddr, ELDENIA_IP_ADDR.ELDENIA_LEN_IP_ADDR);
			s.siteCode = this.GetWordBE();
			s.companyCode = this.GetWordBE();
			s.expiry = this.GetLongBE();
			s.issueCode = this.GetWordBE();
			s.iClassFormat = this.GetByte();
			s.iClassCompression = this.GetByte();
			this.Get(s.piClassApp16Screen.pScreen);
			this.Get(s.piClassApp2Screen.pScreen);
			s.DESFireCompression = (ELDENIA_FK_DESFIRE_COMPRESSION) this.GetByte();
			s.DESFireCommunication = (ELDENIA_FK_DESFIRE_COMMUNICATION) this.GetByte();
			s.DESFireCardType = (ELDENIA_FK_DESFIRE_CARDTYPE) this.GetByte();
			s.DX2400Type = (ELDENIA_FK_MIFARE_TYPE) this.GetByte();
			s.MifareStdCompression = (ELDENIA_FK_MIFARESTD_COMPRESSION) this.GetByte();
			s.MifareUseMAD = this.GetByte();
			s.lockOpenTimeout = this.GetWordBE();
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(ELDENIA_FK_SETUP.ELDENIA_FK_LEN_SETUP);
				return 1;
			}
			this.PutBE(s.setupDataLen);
			for (int i = 0; i < ELDENIA_FK_PASSWORD.ELDENIA_FK_MAX_PASSWORDS; i++)
			{
				this.Put(s.passwords[i].pwd, ELDENIA_FK_PASSWORD.ELDENIA_FK_LEN_PASSWORD);
			}
			this.PutBE(s.threshold);
			this.Put(s.idLength);
			this.Put((byte) s.secondaryFingerMode);
			this.Put(s.numberOfTries);
			this.PutBE(s.autoResumeTimeout);
			this.Put(s.readyStr.str, ELDENIA_FK_READY_STRING.ELDENIA_FK_LEN_READY_STR);
			this.Put((byte) s.beeperEnable);
			this.Put((byte) s.extLED);
			this.Put((byte) s.extBell);
			this.Put(s.readerAddr);
			this.Put((byte) s.commType);
			this.Put((byte) s.baudRate);
			this.Put(s.ipAddress.ipAddr, ELDENIA_IP_ADDR.ELDENIA_LEN_IP_ADDR);
			this.Put(s.subnetMask.ipAddr, ELDENIA_IP_ADDR.ELDENIA_LEN_IP_ADDR);
			this.PutBE(s.facilityCode);
			this.Put((byte) s.outputMode);
			this.PutBE(s.cardSynthFmt);
			this.PutBE(s.cardOutFmt);
			for (int i = 0; i < ELDENIA_FK_CARD_IN_FMT_ARRAY.ELDENIA_FK_CARD_FMT_ARRAY_LEN; i++)
			{
				this.PutBE(s.pCardInFmts.pCardFmt[i]);
			}
			this.Put(s.idOverflowOption);
			this.Put(s.idUnknownOption);
			this.Put(s.bioRejectOption);
			this.Put(s.duressOption);
			this.PutBE(s.idUnknownValue);
			this.PutBE(s.bioRejectValue);
			this.PutBE(s.duressValue);
			this.Put(s.pGatewayAddr.ipAddr, ELDENIA_IP_ADDR.ELDENIA_LEN_IP_ADDR);
			this.PutBE(s.siteCode);
			this.PutBE(s.companyCode);
			this.PutBE(s.expiry);
			this.PutBE(s.issueCode);
			this.Put(s.iClassFormat);
			this.Put(s.iClassCompression);
			this.Put(s.piClassApp16Screen.pScreen);
			this.Put(s.piClassApp2Screen.pScreen);
			this.Put((byte) s.DESFireCompression);
			this.Put((byte) s.DESFireCommunication);
			this.Put((byte) s.DESFireCardType);
			this.Put((byte) s.DX2400Type);
			this.Put((byte) s.MifareStdCompression);
			this.Put(s.MifareUseMAD);
			this.PutBE(s.lockOpenTimeout);
			this.Skip(ELDENIA_FK_SETUP.ELDENIA_FK_LEN_SETUP_RESERVED);
			return 1;
		}

		public static CEldeniaFKSetup GetNewInstance() {
			return new CEldeniaFKSetup(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaFKWiegandFormat class. See <SOCKETSRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaStatus" />
	/// <seealso cref="CEldeniaPDatalog" />
	/// <seealso cref="CEldeniaPStatus" />
	/// <seealso cref="CEldeniaCaret" />
	/// <seealso cref="CEldeniaGetDatalogIndex" />
	/// <seealso cref="CEldeniaDatalog" />
	/// <seealso cref="CEldeniaExtSetup" />
	/// <seealso cref="CEldeniaSetup" />
	/// <seealso cref="CEldeniaTimeZoneTable" />
	/// <seealso cref="CEldeniaUserRecord" />
	/// <seealso cref="CEldeniaSetDatalogIndex" />
	/// <seealso cref="CEldeniaPushHostInfo" />
	/// <seealso cref="CEldeniaTimeDate" />
	/// <seealso cref="CEldeniaFKReaderInfo" />
	/// <seealso cref="CEldeniaReaderInfo" />
	/// <seealso cref="CEldeniaFKSetup" />
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	/// <seealso cref="CEldeniaRawData" />
	public class CEldeniaFKWiegandFormat : CEldeniaRspData
	{
		protected ELDENIA_FK_WIEGAND_FORMAT s = null;

		/// <summary>
		/// The Wiegand format payload is 194 bytes.
		/// </summary>
		public CEldeniaFKWiegandFormat(
			ELDENIA_FK_WIEGAND_FORMAT _s)
			: base(ELDENIA_FK_WIEGAND_FORMAT.ELDENIA_WIEGAND_FORMAT_MSG_DATA_LEN)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaFKWiegandFormat

		public override void Verify()
		{
		} // Verify

		/// <summary>
		/// Big-endian: format number, name (21), flags, bit count, grid (84), mapping (84), one
		/// reserved byte: 194 bytes.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				return 1;
			}
			s.formatNum = this.GetWordBE();
			this.Get(s.pFormatName.pStr, ELDENIA_FK_VERSION_ID.ELDENIA_FK_VERSION_ID_LEN);
			s.flags = this.GetByte();
			s.bitCount = this.GetByte();
			this.Get(s.grid, ELDENIA_FK_WIEGAND_FORMAT.ELDENIA_MAX_WIEGAND_FORMAT_LEN);
			this.Get(s.mapping, ELDENIA_FK_WIEGAND_FORMAT.ELDENIA_MAX_WIEGAND_FORMAT_LEN);
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(ELDENIA_FK_WIEGAND_FORMAT.ELDENIA_WIEGAND_FORMAT_MSG_DATA_LEN);
				return 1;
			}
			this.PutBE(s.formatNum);
			this.Put(s.pFormatName.pStr, ELDENIA_FK_VERSION_ID.ELDENIA_FK_VERSION_ID_LEN);
			this.Put(s.flags);
			this.Put(s.bitCount);
			this.Put(s.grid, ELDENIA_FK_WIEGAND_FORMAT.ELDENIA_MAX_WIEGAND_FORMAT_LEN);
			this.Put(s.mapping, ELDENIA_FK_WIEGAND_FORMAT.ELDENIA_MAX_WIEGAND_FORMAT_LEN);
			this.Skip(1);
			return 1;
		}

		public static CEldeniaFKWiegandFormat GetNewInstance() {
			return new CEldeniaFKWiegandFormat(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class
} // namespace
#pragma warning restore 1591
