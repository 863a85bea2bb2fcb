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

		public void Verify()
		{
		} // Verify

		public static CEldeniaStatus GetNewInstance() {
			return new CEldeniaStatus(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public void Verify()
		{
		} // Verify

		public static CEldeniaPDatalog GetNewInstance() {
			return new CEldeniaPDatalog(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public void Verify()
		{
		} // Verify

		public static CEldeniaPStatus GetNewInstance() {
			return new CEldeniaPStatus(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public void Verify()
		{
		} // Verify

		public static CEldeniaCaret GetNewInstance() {
			return new CEldeniaCaret(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public void Verify()
		{
		} // Verify

		public static CEldeniaGetDatalogIndex GetNewInstance() {
			return new CEldeniaGetDatalogIndex(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public void Verify()
		{
		} // Verify

		public static CEldeniaDatalog GetNewInstance() {
			return new CEldeniaDatalog(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public void Verify()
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

		public static CEldeniaExtSetup GetNewInstance() {
			return new CEldeniaExtSetup(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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
		public void Verify()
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

		public static CEldeniaSetup GetNewInstance() {
			return new CEldeniaSetup(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public void Verify()
		{
			// Checks 60 time zones with 4 intervals each, so the arrays must hold at least that
			// many or an index exception is thrown.
			for (int i = 0; i < 60; ++i)
			{
				for (int j = 0; j < 4; ++j)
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

		public static CEldeniaTimeZoneTable GetNewInstance() {
			return new CEldeniaTimeZoneTable(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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
			: base(16)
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

		public void Verify()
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
			if (s.authorityLevel > (byte) ELDENIA_CONST.ELDENIA_LAST_AUTHORITY)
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

		public static CEldeniaUserRecord GetNewInstance() {
			return new CEldeniaUserRecord(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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
		} // CEldeniaSetDatalogIndex

		public void Verify()
		{
		} // Verify

		public static CEldeniaSetDatalogIndex GetNewInstance() {
			return new CEldeniaSetDatalogIndex(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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
		} // CEldeniaPushHostInfo

		public void Verify()
		{
		} // Verify

		public static CEldeniaPushHostInfo GetNewInstance() {
			return new CEldeniaPushHostInfo(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public void Verify()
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

		public static CEldeniaTimeDate GetNewInstance() {
			return new CEldeniaTimeDate(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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
			: base(256)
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

		public void Verify()
		{
		} // Verify

		public static CEldeniaFKReaderInfo GetNewInstance() {
			return new CEldeniaFKReaderInfo(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public void Verify()
		{
		} // Verify

		public static CEldeniaReaderInfo GetNewInstance() {
			return new CEldeniaReaderInfo(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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
			: base(256)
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

		public void Verify()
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

			if (s.secondaryFingerMode > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_2ND_M)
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

			if (s.beeperEnable > (byte) ELDENIA_CONST.ELDENIA_ENABLED)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.extLED > (byte) ELDENIA_CONST.ELDENIA_LAST_FUNC1)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.extBell > (byte) ELDENIA_CONST.ELDENIA_LAST_FUNC1)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.readerAddr > 255)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.commType > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_COMM)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			if (s.baudRate > (byte) ELDENIA_CONST.ELDENIA_BAUD_230400)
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

			if (s.outputMode > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_OM)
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

		public static CEldeniaFKSetup GetNewInstance() {
			return new CEldeniaFKSetup(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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
			: base(194)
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

		public void Verify()
		{
		} // Verify

		public static CEldeniaFKWiegandFormat GetNewInstance() {
			return new CEldeniaFKWiegandFormat(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
		}
	} // class
} // namespace
#pragma warning restore 1591
