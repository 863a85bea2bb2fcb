#define UNSAFE
#pragma warning disable 1591
using System;

namespace DalnoVan.RdrAccess
{
	/// <summary>
	/// CEldeniaUserDataField class. See <SOCKETUDF.H>
	/// </summary>
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	public class CEldeniaUserDataField : CEldeniaRspData
	{
		protected ELDENIA_UDF s = null;

		/// <summary>
		/// A user data field has a 24-byte payload.
		/// </summary>
		public CEldeniaUserDataField(
			ELDENIA_UDF _s)
			: base(24)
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
		} // CEldeniaUserDataField

		public void Verify()
		{
		} // Verify

		public static CEldeniaUserDataField GetNewInstance() {
			return new CEldeniaUserDataField(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
		}
	} // class

	/// <summary>
	/// CEldeniaExtUserData class. See <SOCKETUDF.H>
	/// </summary>
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	public class CEldeniaExtUserData : CEldeniaRspData
	{
		protected ELDENIA_EXT_USER_DATA s = null;

		/// <summary>
		/// Extended user data has a 61-byte payload.
		/// </summary>
		public CEldeniaExtUserData(
			ELDENIA_EXT_USER_DATA _s)
			: base(61)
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
		} // CEldeniaExtUserData

		public void Verify()
		{
		} // Verify

		public static CEldeniaExtUserData GetNewInstance() {
			return new CEldeniaExtUserData(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
		}
	} // class

	/// <summary>
	/// CEldeniaExtUserRecord class. See <SOCKETUDF.H>
	/// </summary>
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	public class CEldeniaExtUserRecord : CEldeniaRspData
	{
		protected ELDENIA_EXT_USER_RECORD s = null;

		public CEldeniaExtUserRecord(
			ELDENIA_EXT_USER_RECORD _s)
			: base((ushort) ELDENIA_EXT_USER_RECORD.ELDENIA_LEN_EXT_USER_REC)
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
		} // CEldeniaExtUserRecord

		public void Verify()
		{
			// Checks the three time intervals of the extended data; each hour must be 0 to 23 and
			// each minute 0 to 59.
			for (int i = 0; i < 3; ++i)
			{
				ELDENIA_EXT_TIME_INTERVAL sInt = s.pXUD.pTI[i];

				if (sInt.hour_beg > 23)
				{
					throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
				}

				if (sInt.hour_end > 23)
				{
					throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
				}

				if (sInt.minute_beg > 59)
				{
					throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
				}

				if (sInt.minute_end > 59)
				{
					throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
				}
			} // for
		} // Verify

		public static CEldeniaExtUserRecord GetNewInstance() {
			return new CEldeniaExtUserRecord(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
		}
	} // class

	/// <summary>
	/// CEldeniaIDandUserDataField class. See <SOCKETUDF.H>
	/// </summary>
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandExtUserData" />
	public class CEldeniaIDandUserDataField : CEldeniaUserDataField
	{
		protected ELDENIA_ID mpID = null;

		/// <summary>
		/// Adds a user ID to the user data field; the field payload itself is handled by the base
		/// constructor.
		/// </summary>
		public CEldeniaIDandUserDataField(
			ELDENIA_ID spID,
			ELDENIA_UDF spUDF)
			: base(spUDF)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.mpID = spID;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				// If the ID cannot be stored, the base object is disposed so a partly built
				// instance does not keep resources.
				if (!bIsControlledTerminationRequested)
				{
                    base.Dispose();
				}
			}
		} // CEldeniaIDandUserDataField

		/// <summary>
		/// This Verify hides the base one and checks only the ID, which must not exceed six decimal
		/// digits.
		/// </summary>
		public void Verify()
		{
			if (mpID > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}
		} // Verify

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
		}
	} // class

	/// <summary>
	/// CEldeniaIDandExtUserData class. See <SOCKETUDF.H>
	/// </summary>
	/// <seealso cref="CEldeniaUserDataField" />
	/// <seealso cref="CEldeniaExtUserData" />
	/// <seealso cref="CEldeniaExtUserRecord" />
	/// <seealso cref="CEldeniaIDandUserDataField" />
	public class CEldeniaIDandExtUserData : CEldeniaExtUserData
	{
		protected ELDENIA_ID mpID = null;

		/// <summary>
		/// Same pattern as the ID and user data field class, built on extended user data.
		/// </summary>
		public CEldeniaIDandExtUserData(
			ELDENIA_ID spID,
			ELDENIA_EXT_USER_DATA spEUD)
			: base(spEUD)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.mpID = spID;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    base.Dispose();
				}
			}
		} // CEldeniaIDandExtUserData

		public void Verify()
		{
			if (mpID > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}
		} // Verify

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
			Finalize();
		}
	} // class
} // namespace
#pragma warning restore 1591
