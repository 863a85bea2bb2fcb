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
		/// Returns an empty wrapper whose payload is null; fill it before calling members that read
		/// s.
		/// </summary>
		public static CEldeniaCalibrationData GetNewInstance() {
			return new CEldeniaCalibrationData(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public static CEldeniaLastTemplate GetNewInstance() {
			return new CEldeniaLastTemplate(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public static CEldeniaOemCode GetNewInstance() {
			return new CEldeniaOemCode(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public static CEldeniaResults GetNewInstance() {
			return new CEldeniaResults(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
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

		public static CEldeniaFKStatus GetNewInstance() {
			// A zero command type marks an instance built before any command is known.
			return new CEldeniaFKStatus(null, 0);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
		}
	} // class
} // namespace
#pragma warning restore 1591
