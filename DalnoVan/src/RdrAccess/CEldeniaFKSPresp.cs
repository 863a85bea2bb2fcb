#define UNSAFE
#pragma warning disable 1591
using System;

namespace DalnoVan.RdrAccess
{
	/// <summary>
	/// CEldeniaCalibrationData class. See <SOCKETSPRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaLastTemplate" />
	/// <seealso cref="CEldeniaOemCode" />
	/// <seealso cref="CEldeniaResults" />
	/// <seealso cref="CEldeniaFKStatus" />
	public class CEldeniaCalibrationData : CEldeniaRspData
	{
		protected ELDENIA_CALIBRATION_DATA s = null;

		/// <summary>
		/// Wraps a calibration payload with a base length of 0; the struct reference is kept as
		/// given, not copied.
		/// </summary>
		public CEldeniaCalibrationData(
			ELDENIA_CALIBRATION_DATA _s)
			: base(0)
		{
			// The flag is set only after every assignment succeeds, so the finally block releases
			// unmanaged resources only when construction fails partway.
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
		} // CEldeniaCalibrationData

		/// <summary>
		/// exposure, row, col: three little-endian words.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			ushort exposure = this.GetWord();
			short row = (short) this.GetWord();
			short col = (short) this.GetWord();
			if (s != null)
			{
				s.exposure = exposure;
				s.row = row;
				s.col = col;
			}
			return 1;
		}

		/// <summary>
		/// Returns an empty wrapper whose payload is null; fill it before calling members that read
		/// s.
		/// </summary>
		public static CEldeniaCalibrationData GetNewInstance() {
			return new CEldeniaCalibrationData(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaLastTemplate class. See <SOCKETSPRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaCalibrationData" />
	/// <seealso cref="CEldeniaOemCode" />
	/// <seealso cref="CEldeniaResults" />
	/// <seealso cref="CEldeniaFKStatus" />
	public class CEldeniaLastTemplate : CEldeniaRspData
	{
		protected ELDENIA_LAST_TEMPLATE s = null;

		/// <summary>
		/// Wraps the last-template payload with a base length of 0, using the same guarded
		/// construction as the other response classes.
		/// </summary>
		public CEldeniaLastTemplate(
			ELDENIA_LAST_TEMPLATE _s)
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
		} // CEldeniaLastTemplate

		/// <summary>
		/// score, then the 9-byte template.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			ushort score = this.GetWord();
			if (s != null)
			{
				s.score = score;
				this.Get(s.pTemplateVector.str, ELDENIA_TEMPLATE.ELDENIA_LEN_TEMPLATE);
			}
			return 1;
		}

		public static CEldeniaLastTemplate GetNewInstance() {
			return new CEldeniaLastTemplate(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaOemCode class. See <SOCKETSPRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaCalibrationData" />
	/// <seealso cref="CEldeniaLastTemplate" />
	/// <seealso cref="CEldeniaResults" />
	/// <seealso cref="CEldeniaFKStatus" />
	public class CEldeniaOemCode : CEldeniaRspData
	{
		protected ELDENIA_OEM_CODE s = null;

		/// <summary>
		/// Wraps the code payload with a base length of 0.
		/// </summary>
		public CEldeniaOemCode(
			ELDENIA_OEM_CODE _s)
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
		} // CEldeniaOemCode

		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			ushort oem = this.GetWord();
			if (s != null)
			{
				s.oem = oem;
			}
			return 1;
		}

		public static CEldeniaOemCode GetNewInstance() {
			return new CEldeniaOemCode(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaResults class. See <SOCKETSPRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaCalibrationData" />
	/// <seealso cref="CEldeniaLastTemplate" />
	/// <seealso cref="CEldeniaOemCode" />
	/// <seealso cref="CEldeniaFKStatus" />
	public class CEldeniaResults : CEldeniaRspData
	{
		protected ELDENIA_RESULTS s = null;

		/// <summary>
		/// Wraps the results payload with a base length of 0.
		/// </summary>
		public CEldeniaResults(
			ELDENIA_RESULTS _s)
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
		} // CEldeniaResults

		/// <summary>
		/// The 5 BCD ID bytes, then the score.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			if (s != null)
			{
				this.Get(s.pID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
				s.score = this.GetWord();
			}
			return 1;
		}

		public static CEldeniaResults GetNewInstance() {
			return new CEldeniaResults(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaFKStatus class. See <SOCKETSPRESP.H>
	/// </summary>
	/// <seealso cref="CEldeniaCalibrationData" />
	/// <seealso cref="CEldeniaLastTemplate" />
	/// <seealso cref="CEldeniaOemCode" />
	/// <seealso cref="CEldeniaResults" />
	public class CEldeniaFKStatus : CEldeniaRspData
	{
		protected ELDENIA_FK_STATUS s = null;
		protected byte mRequiredResponseType = 0;

		/// <summary>
		/// The second argument records which command type this status answers, so the response can
		/// be matched to its request.
		/// </summary>
		public CEldeniaFKStatus(
			ELDENIA_FK_STATUS _s,
			byte _sCommandType)
			: base(0)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.s = _s;
				this.mRequiredResponseType = _sCommandType;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    this.ReleaseUnmanagedResources();
				}
			}
		} // CEldeniaFKStatus

		/// <summary>
		/// Refuses a reply that does not echo the command this status answers; then sysStat0..2,
		/// whose bits give the flags in declared order (sysStat0 bits 0..7, cmd_bsy sysStat1 bit 0).
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			if (this.rspType != this.mRequiredResponseType)
			{
				return 0;
			}
			this.Init(b);
			byte s0 = this.GetByte();
			byte s1 = this.GetByte();
			byte s2 = this.GetByte();
			if (s != null)
			{
				s.sysStat0 = s0;
				s.sysStat1 = s1;
				s.sysStat2 = s2;
				s.fpt_coldBoot = (s0 & 0x01) != 0;
				s.fpt_hostLocked = (s0 & 0x02) != 0;
				s.tamper = (s0 & 0x04) != 0;
				s.dbase_full = (s0 & 0x08) != 0;
				s.dbase_empty = (s0 & 0x10) != 0;
				s.user_rec_mod = (s0 & 0x20) != 0;
				s.duress_detected = (s0 & 0x40) != 0;
				s.setups_modified = (s0 & 0x80) != 0;
				s.cmd_bsy = (s1 & 0x01) != 0;
			}
			return 1;
		}

		public static CEldeniaFKStatus GetNewInstance() {
			// A zero command type marks an instance built before any command is known.
			return new CEldeniaFKStatus(null, 0);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class
} // namespace
#pragma warning restore 1591
