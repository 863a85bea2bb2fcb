#define UNSAFE
#pragma warning disable 1591
using System;

namespace DalnoVan.RdrAccess
{
	/// <summary>
	/// CEldeniaFKBeeperCtrl class. See <SOCKETSCP.H>
	/// </summary>
	/// <seealso cref="CEldeniaFingerKeyID" />
	/// <seealso cref="CEldeniaFKLedCtrl" />
	/// <seealso cref="CEldeniaFKCardFormatNum" />
	/// <seealso cref="CEldeniaFKiClassKey" />
	/// <seealso cref="CEldeniaFKDESFireKey" />
	/// <seealso cref="CEldeniaFKMifareKey" />
	/// <seealso cref="CEldeniaFKSmartCardAutoUpdates" />
	public class CEldeniaFKBeeperCtrl : CEldeniaCmdData
	{
		protected ELDENIA_FK_BEEPER_CTRL s = null;

		public CEldeniaFKBeeperCtrl(ELDENIA_FK_BEEPER_CTRL _s)
			: base(ELDENIA_FK_BEEPER_CTRL.ELDENIA_LEN_FK_BEEPER_CTRL)
		{
			this.s = _s;
		}

		/// <summary>
		/// beep duration, number of beeps.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			this.Put(s == null ? (byte) 0 : s.beepDuration);
			this.Put(s == null ? (byte) 0 : s.numBeeps);
			return 1;
		}

		public override void Verify()
		{
			// Beep duration must lie in 0 to 30000 inclusive; 30000 passes and 30001 throws.
			if (s.beepDuration < 0 || s.beepDuration > 30000)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// At most 10 beeps are accepted; zero passes this check.
			if (s.numBeeps > 10)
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
	/// CEldeniaFKLedCtrl class. See <SOCKETSCP.H>
	/// </summary>
	/// <seealso cref="CEldeniaFingerKeyID" />
	/// <seealso cref="CEldeniaFKBeeperCtrl" />
	/// <seealso cref="CEldeniaFKCardFormatNum" />
	/// <seealso cref="CEldeniaFKiClassKey" />
	/// <seealso cref="CEldeniaFKDESFireKey" />
	/// <seealso cref="CEldeniaFKMifareKey" />
	/// <seealso cref="CEldeniaFKSmartCardAutoUpdates" />
	public class CEldeniaFKLedCtrl : CEldeniaCmdData
	{
		protected ELDENIA_FK_LED_CTRL s = null;

		public CEldeniaFKLedCtrl(ELDENIA_FK_LED_CTRL _s)
			: base(ELDENIA_FK_LED_CTRL.ELDENIA_LEN_FK_LED_CTRL)
		{
			this.s = _s;
		}

		/// <summary>
		/// LED operation, flash rate units, maximum duration.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			this.Put(s == null ? (byte) 0 : (byte) s.LEDOper);
			this.Put(s == null ? (byte) 0 : s.flashRateUnits);
			this.Put(s == null ? (byte) 0 : s.maxDurationSec);
			return 1;
		}

		public override void Verify()
		{
			// Flash rate units must be exactly centiseconds or seconds; every other byte value is
			// rejected.
			if (s.flashRateUnits != (byte) ELDENIA_CONST.ELDENIA_FLASH_CENTISECONDS
				 && s.flashRateUnits != (byte) ELDENIA_CONST.ELDENIA_FLASH_SECONDS)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The LED operation is bounded above by ELDENIA_LAST_LED, so any operation code up to and
			// including it passes.
			if ((byte) s.LEDOper > (byte) ELDENIA_CONST.ELDENIA_LAST_LED)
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
	/// CEldeniaFKCardFormatNum class. See <SOCKETSCP.H>
	/// </summary>
	/// <seealso cref="CEldeniaFingerKeyID" />
	/// <seealso cref="CEldeniaFKBeeperCtrl" />
	/// <seealso cref="CEldeniaFKLedCtrl" />
	/// <seealso cref="CEldeniaFKiClassKey" />
	/// <seealso cref="CEldeniaFKDESFireKey" />
	/// <seealso cref="CEldeniaFKMifareKey" />
	/// <seealso cref="CEldeniaFKSmartCardAutoUpdates" />
	public class CEldeniaFKCardFormatNum : CEldeniaCmdData
	{
		/// <summary>
		/// This pointer is never set in the shown code, so Verify has nothing to check and is
		/// empty.
		/// </summary>
		unsafe protected ushort *s = null;

		public unsafe CEldeniaFKCardFormatNum(ushort formatNum)
			: base(2)
		{
			this.s = (ushort*) Rdrdef.@new(2);
			*this.s = formatNum;
		}

		/// <summary>
		/// The format number, big-endian.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			this.PutBE(s == null ? (ushort) 0 : *s);
			return 1;
		}

		public override void Verify()
		{
		} // Verify

		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	} // class

	/// <summary>
	/// CEldeniaFKiClassKey class. See <SOCKETSCP.H>
	/// </summary>
	/// <seealso cref="CEldeniaFingerKeyID" />
	/// <seealso cref="CEldeniaFKBeeperCtrl" />
	/// <seealso cref="CEldeniaFKLedCtrl" />
	/// <seealso cref="CEldeniaFKCardFormatNum" />
	/// <seealso cref="CEldeniaFKDESFireKey" />
	/// <seealso cref="CEldeniaFKMifareKey" />
	/// <seealso cref="CEldeniaFKSmartCardAutoUpdates" />
	public class CEldeniaFKiClassKey : CEldeniaCmdData
	{
		protected ELDENIA_FK_ICLASS_KEY s = null;

		public CEldeniaFKiClassKey(ELDENIA_FK_ICLASS_KEY _s)
			: base(ELDENIA_FK_ICLASS_KEY.ELDENIA_FK_LEN_ICLASS_KEY)
		{
			this.s = _s;
		}

		/// <summary>
		/// designator, 8-byte key value.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(this.len);
				return 1;
			}
			this.Put(s.keyDesignator);
			this.Put(s.pKeyValue.pArray);
			return 1;
		}

		public override void Verify()
		{
			// The iClass key designator may not exceed ELDENIA_LAST_IC_KEY.
			if (s.keyDesignator > (byte) ELDENIA_CONST.ELDENIA_LAST_IC_KEY)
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
	/// CEldeniaFKDESFireKey class. See <SOCKETSCP.H>
	/// </summary>
	/// <seealso cref="CEldeniaFingerKeyID" />
	/// <seealso cref="CEldeniaFKBeeperCtrl" />
	/// <seealso cref="CEldeniaFKLedCtrl" />
	/// <seealso cref="CEldeniaFKCardFormatNum" />
	/// <seealso cref="CEldeniaFKiClassKey" />
	/// <seealso cref="CEldeniaFKMifareKey" />
	/// <seealso cref="CEldeniaFKSmartCardAutoUpdates" />
	public class CEldeniaFKDESFireKey : CEldeniaCmdData
	{
		protected ELDENIA_FK_DESFIRE_KEY s = null;

		public CEldeniaFKDESFireKey(ELDENIA_FK_DESFIRE_KEY _s)
			: base(ELDENIA_FK_DESFIRE_KEY.ELDENIA_FK_LEN_DESFIRE_KEY)
		{
			this.s = _s;
		}

		/// <summary>
		/// designator, level, 16-byte key value.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(this.len);
				return 1;
			}
			this.Put(s.keyDesignator);
			this.Put(s.keyLevel);
			this.Put(s.pKeyValue.pArray);
			return 1;
		}

		public override void Verify()
		{
			// The DESFire key designator may not exceed ELDENIA_FK_LAST_DF_KEY.
			if (s.keyDesignator > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_DF_KEY)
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
	/// CEldeniaFKMifareKey class. See <SOCKETSCP.H>
	/// </summary>
	/// <seealso cref="CEldeniaFingerKeyID" />
	/// <seealso cref="CEldeniaFKBeeperCtrl" />
	/// <seealso cref="CEldeniaFKLedCtrl" />
	/// <seealso cref="CEldeniaFKCardFormatNum" />
	/// <seealso cref="CEldeniaFKiClassKey" />
	/// <seealso cref="CEldeniaFKDESFireKey" />
	/// <seealso cref="CEldeniaFKSmartCardAutoUpdates" />
	public class CEldeniaFKMifareKey : CEldeniaCmdData
	{
		protected ELDENIA_FK_MIFARE_KEY s = null;

		public CEldeniaFKMifareKey(ELDENIA_FK_MIFARE_KEY _s)
			: base(ELDENIA_FK_MIFARE_KEY.ELDENIA_FK_LEN_MIFARE_KEY)
		{
			this.s = _s;
		}

		/// <summary>
		/// designator, key type, 6-byte key value.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(this.len);
				return 1;
			}
			this.Put(s.keyDesignator);
			this.Put((byte) s.keyType);
			this.Put(s.pKeyValue.pArray);
			return 1;
		}

		public override void Verify()
		{
			// The Mifare key designator may not exceed ELDENIA_FK_LAST_MF_KEY.
			if (s.keyDesignator > (byte) ELDENIA_CONST.ELDENIA_FK_LAST_MF_KEY)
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
	/// CEldeniaFKSmartCardAutoUpdates class. See <SOCKETSCP.H>
	/// </summary>
	/// <seealso cref="CEldeniaFingerKeyID" />
	/// <seealso cref="CEldeniaFKBeeperCtrl" />
	/// <seealso cref="CEldeniaFKLedCtrl" />
	/// <seealso cref="CEldeniaFKCardFormatNum" />
	/// <seealso cref="CEldeniaFKiClassKey" />
	/// <seealso cref="CEldeniaFKDESFireKey" />
	/// <seealso cref="CEldeniaFKMifareKey" />
	public class CEldeniaFKSmartCardAutoUpdates : CEldeniaCmdData
	{
		protected ELDENIA_FK_SMARTCARD_AUTO_UPDATES s = null;

		public CEldeniaFKSmartCardAutoUpdates(ELDENIA_FK_SMARTCARD_AUTO_UPDATES _s)
			: base(ELDENIA_FK_SMARTCARD_AUTO_UPDATES.ELDENIA_FK_LEN_SMARTCARD_AUTO_UPDATES)
		{
			this.s = _s;
		}

		/// <summary>
		/// enable, card count, day count; the counts big-endian.
		/// </summary>
		public override unsafe int ToBinary(byte* b)
		{
			this.Init(b);
			if (s == null)
			{
				this.Skip(this.len);
				return 1;
			}
			this.Put(s.enable);
			this.PutBE(s.cardCount);
			this.PutBE(s.dayCount);
			return 1;
		}

		public override void Verify()
		{
			// The enable field acts as an update type and is bounded by ELDENIA_LAST_SC_UPDATE_TYPE.
			if (s.enable > (byte) ELDENIA_CONST.ELDENIA_LAST_SC_UPDATE_TYPE)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// A card count above 100 is rejected; 100 itself passes.
			if (s.cardCount > 100)
			{
				throw new CEldeniaErrorBase(CANT_VERIFY_DATA);
			}

			// The day count may not exceed ELDENIA_FK_SMARTCARD_MAX_DAYS.
			if (s.dayCount > (byte) ELDENIA_CONST.ELDENIA_FK_SMARTCARD_MAX_DAYS)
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
