#define UNSAFE
#pragma warning disable 1591
using System;

namespace DalnoVan.RdrAccess
{
	/// <summary>
	/// CEldeniaFingerKeyID class. See <SOCKETID.H>
	/// </summary>
	/// <seealso cref="CEldeniaFKBeeperCtrl" />
	/// <seealso cref="CEldeniaFKLedCtrl" />
	/// <seealso cref="CEldeniaFKCardFormatNum" />
	/// <seealso cref="CEldeniaFKiClassKey" />
	/// <seealso cref="CEldeniaFKDESFireKey" />
	/// <seealso cref="CEldeniaFKMifareKey" />
	/// <seealso cref="CEldeniaFKSmartCardAutoUpdates" />
	public class CEldeniaFingerKeyID : CEldeniaCmdData
	{
		/// <summary>
		/// The algorithm value must not exceed ELDENIA_FK_LAST_ID_ALG; any larger value makes Verify
		/// throw CANT_VERIFY_DATA.
		/// </summary>
		protected ELDENIA_FK_ID s = null;

		public CEldeniaFingerKeyID(ELDENIA_FK_ID _s)
			: base(ELDENIA_FK_ID.ELDENIA_FK_LEN_ID + 1)
		{
			this.s = _s;
		}

		/// <summary>
		/// The 26 ID bytes, then the algorithm: 27 bytes.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			this.Put(s == null ? null : s.pStr, ELDENIA_FK_ID.ELDENIA_FK_LEN_ID);
			this.Put(s == null ? (byte) 0 : s.algorithm);
			return 1;
		}

		public override void Verify()
		{
			// Only an upper bound is checked here, so a null s throws on access rather than being
			// treated as empty.
			if (s.algorithm > EldeniaApi_cs.ELDENIA_FK_LAST_ID_ALG)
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
