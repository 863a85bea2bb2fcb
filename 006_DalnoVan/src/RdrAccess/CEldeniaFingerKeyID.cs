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

		public void Verify()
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
			Finalize();
		}
	} // class
} // namespace
#pragma warning restore 1591
