/*
 * Converts per-user data between caller-owned structs and the reader's byte layout.
 * CEldeniaUserDataField moves the user data field. CEldeniaExtUserData packs three time intervals,
 * a mask, a name, that field, amnesty and a standoff end. CEldeniaExtUserRecord runs the user
 * record codec and then the extended-data codec at the following offset. The two ID classes write
 * a BCD ID ahead of their base class's layout and widen len to match. Every class reads into and
 * writes from the struct it was given, so results reach the caller through its own reference.
 */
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
		/// <summary>
		/// The caller's struct; FromBinary fills it in place.
		/// </summary>
		protected ELDENIA_UDF s = null;

		public CEldeniaUserDataField(
			ELDENIA_UDF _s)
			: base(ELDENIA_UDF.ELDENIA_LEN_USER_DATA)
		{
			// The flag turns true only after every assignment, so the finally block releases
			// resources only if an assignment threw.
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

		public override void Verify()
		{
		} // Verify

		/// <summary>
		/// The 24 bytes of the field as they are held.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			// A null destination is the form the datalog decoder uses to pass over padding bytes.
			this.Get(s == null ? null : s.pData, ELDENIA_UDF.ELDENIA_LEN_USER_DATA);
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			this.Put(s == null ? null : s.pData, ELDENIA_UDF.ELDENIA_LEN_USER_DATA);
			return 1;
		}

		public static CEldeniaUserDataField GetNewInstance() {
			return new CEldeniaUserDataField(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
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

		public CEldeniaExtUserData(
			ELDENIA_EXT_USER_DATA _s)
			: base(ELDENIA_EXT_USER_DATA.ELDENIA_LEN_EXT_UD)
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

		public override void Verify()
		{
		} // Verify

		/// <summary>
		/// Three packed intervals (begin and end minute in 12 bits each, then the days of week),
		/// FK mask, name (16), user data field (24), amnesty, standoff end, 2 reserved: 61 bytes.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			this.Init(b);
			// With no struct nothing is read and the call still reports success.
			if (s == null)
			{
				return 1;
			}
			for (int i = 0; i < ELDENIA_EXT_USER_DATA.ELDENIA_LEN_NUM_XTI; i++)
			{
				ELDENIA_EXT_TIME_INTERVAL ti = s.pTI[i];
				// The three bytes form a little-endian 24-bit value; the first GetByte is the low
				// byte because C# evaluates the operands left to right. Example: bytes FE C1 3F
				// give 0x3FC1FE, whose low 12 bits are 510 (08:30) and high 12 bits are 1020
				// (17:00).
				int begEnd = this.GetByte() | (this.GetByte() << 8) | (this.GetByte() << 16);
				// Twelve bits hold up to 4095 minutes, so a value above 1439 decodes to an hour
				// above 23, which CEldeniaExtUserRecord.Verify rejects.
				ti.hour_beg = (byte) ((begEnd & 0xFFF) / 60);
				ti.minute_beg = (byte) ((begEnd & 0xFFF) % 60);
				ti.hour_end = (byte) ((begEnd >> 12) / 60);
				ti.minute_end = (byte) ((begEnd >> 12) % 60);
				ti.dow = this.GetByte();
			}
			s.fkmask = this.GetWord();
			this.Get(s.pName.str, ELDENIA_NAME.ELDENIA_LEN_USER_NAME);
			this.Get(s.pUDF.pData, ELDENIA_UDF.ELDENIA_LEN_USER_DATA);
			s.amnesty = this.GetByte();
			s.standoffEnd = this.GetLong();
			return 1;
		}

		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(ELDENIA_EXT_USER_DATA.ELDENIA_LEN_EXT_UD);
				return 1;
			}
			for (int i = 0; i < ELDENIA_EXT_USER_DATA.ELDENIA_LEN_NUM_XTI; i++)
			{
				ELDENIA_EXT_TIME_INTERVAL ti = s.pTI[i];
				// Minutes since midnight, the begin value in bits 0-11 and the end value in bits
				// 12-23. The begin value must stay below 4096 or it spills into the end field; the
				// 23:59 limit in Verify (1439) keeps it inside.
				int begEnd = (ti.hour_beg * 60 + ti.minute_beg) | ((ti.hour_end * 60 + ti.minute_end) << 12);
				// Written low byte first, the order FromBinary reads back.
				this.Put((byte) begEnd);
				this.Put((byte) (begEnd >> 8));
				this.Put((byte) (begEnd >> 16));
				this.Put(ti.dow);
			}
			this.Put(s.fkmask);
			this.Put(s.pName.str, ELDENIA_NAME.ELDENIA_LEN_USER_NAME);
			this.Put(s.pUDF.pData, ELDENIA_UDF.ELDENIA_LEN_USER_DATA);
			this.Put(s.amnesty);
			this.Put(s.standoffEnd);
			// Skips the reserved tail so the write covers the full extended length.
			this.Skip(ELDENIA_EXT_USER_DATA.ELDENIA_LEN_XUD_RESERVED);
			return 1;
		}

		public static CEldeniaExtUserData GetNewInstance() {
			return new CEldeniaExtUserData(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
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

		public override void Verify()
		{
			// Only the interval fields are checked; the first out-of-range hour or minute throws.
			for (int i = 0; i < ELDENIA_EXT_USER_DATA.ELDENIA_LEN_NUM_XTI; ++i)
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

		/// <summary>
		/// The 16-byte user record followed by the 61 bytes of extended user data.
		/// </summary>
		public override unsafe int FromBinary(byte* b)
		{
			// s is handed to the user record codec as well, so both halves fill the same struct;
			// this call's return value is discarded and the extended part's result is returned.
			new CEldeniaUserRecord(s).FromBinary(b);
			// The extended data starts right after the ELDENIA_LEN_USER_REC bytes of the user
			// record.
			return new CEldeniaExtUserData(s == null ? null : s.pXUD).FromBinary(b + ELDENIA_USER_RECORD.ELDENIA_LEN_USER_REC);
		}

		public override unsafe int ToBinary(byte* b)
		{
			// The write mirrors the read: user record first, then extended data at the same
			// offset.
			new CEldeniaUserRecord(s).ToBinary(b);
			return new CEldeniaExtUserData(s == null ? null : s.pXUD).ToBinary(b + ELDENIA_USER_RECORD.ELDENIA_LEN_USER_REC);
		}

		public static CEldeniaExtUserRecord GetNewInstance() {
			return new CEldeniaExtUserRecord(null);
		}

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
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
		/// <summary>
		/// The ID is held apart from the field, which the base class keeps in s.
		/// </summary>
		protected ELDENIA_ID mpID = null;

		public CEldeniaIDandUserDataField(
			ELDENIA_ID spID,
			ELDENIA_UDF spUDF)
			: base(spUDF)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.mpID = spID;
				// Replaces the length the base constructor set for the field alone, so the object
				// reports the ID and field together.
				this.len = ELDENIA_ID.ELDENIA_LEN_ID + ELDENIA_UDF.ELDENIA_LEN_USER_DATA;
				bIsControlledTerminationRequested = true;
			}
			finally
			{
				if (!bIsControlledTerminationRequested)
				{
                    base.Dispose();
				}
			}
		} // CEldeniaIDandUserDataField

		/// <summary>
		/// The 5 BCD ID bytes, then the user data field: 29 bytes.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			// The ID goes first; a null ID is passed through to Put as a null source.
			this.Put(mpID == null ? null : mpID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
			// base.ToBinary runs Init again on this same object at the later address, so
			// afterwards count covers only the field part.
			base.ToBinary(b + ELDENIA_ID.ELDENIA_LEN_ID);
			// Sets count to GetLen so that the ID bytes are counted as well.
			this.count = (uint) this.GetLen();
			return 1;
		}

		public override void Verify()
		{
			// The ID must fit in six decimal digits; 1000000 or more throws.
			if (mpID > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}
		} // Verify

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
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
		/// <summary>
		/// The ID goes ahead of the extended user data that the base class holds.
		/// </summary>
		protected ELDENIA_ID mpID = null;

		public CEldeniaIDandExtUserData(
			ELDENIA_ID spID,
			ELDENIA_EXT_USER_DATA spEUD)
			: base(spEUD)
		{
			bool bIsControlledTerminationRequested = false;
			try
			{
				this.mpID = spID;
				// Widens len from the extended data alone to the ID plus the extended data.
				this.len = ELDENIA_ID.ELDENIA_LEN_ID + ELDENIA_EXT_USER_DATA.ELDENIA_LEN_EXT_UD;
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

		/// <summary>
		/// The 5 BCD ID bytes, then the extended user data: 66 bytes.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			this.Put(mpID == null ? null : mpID.pBCD, ELDENIA_ID.ELDENIA_LEN_ID);
			// The base call re-runs Init at b plus the ID length and skips or writes the extended
			// layout there.
			base.ToBinary(b + ELDENIA_ID.ELDENIA_LEN_ID);
			// Resets count to cover the whole ID-plus-data length after the base call's Init.
			this.count = (uint) this.GetLen();
			return 1;
		}

		public override void Verify()
		{
			// Same six-digit limit as CEldeniaIDandUserDataField; only the ID is checked, not the
			// intervals.
			if (mpID > 999999L)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}
		} // Verify

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class
} // namespace
#pragma warning restore 1591
