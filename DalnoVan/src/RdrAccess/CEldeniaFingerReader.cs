/*
 * Sets up a fingerkey-family reader on top of the shared command base. It keeps the receive scan
 * state, the last NAK command and NAK reason as raw bytes, and an optional reader-info record.
 * Each constructor runs Init inside try/finally, so a throw triggers CleanUpFailedCtor and the
 * exception still propagates. The network constructor attaches the reader only after Init has set
 * its family.
 */
using System;
using System.Runtime.CompilerServices;


namespace DalnoVan.RdrAccess
{
	public partial class CEldeniaFingerReader : CEldeniaFingerCommands
	{
		public enum FK_SCAN_STATE
		{
			FK_ESYNC2,
			FK_ESYNC3,
			FK_ESYNC4,
			FK_ADDR,
			FK_TOTAL_FRAGS,
			FK_FRAG_NUM,
			FK_TYPE,
			FK_LENL,
			FK_LENH,
			FK_DATA1,
			FK_DATA2,
			FK_FCSL,
			FK_FCSH,
			FK_DONE
		}

		/// <summary>
		/// Until it is assigned, this holds the default 0, which is FK_ESYNC2, the first member.
		/// </summary>
		private CEldeniaFingerReader.FK_SCAN_STATE mScanState;

		private byte mNAKedCommand;

		private byte mNAKReason;

		private ELDENIA_FK_READER_INFO info;

		public CEldeniaFingerReader(CEldeniaComHandle com, byte addr) : base(com, addr)
		{
			bool ctorOk = false;
			try
			{
				this.Init();
				ctorOk = true;
			}
			finally
			{
				if (!ctorOk)
				{
					this.CleanUpFailedCtor();
				}
			}
		}

		public CEldeniaFingerReader(CEldeniaNetwork net, byte addr) : base(net, addr)
		{
			bool ctorOk = false;
			try
			{
				this.Init();
				net.Attach(this);
				ctorOk = true;
			}
			finally
			{
				if (!ctorOk)
				{
					this.CleanUpFailedCtor();
				}
			}
		}

		public CEldeniaFingerReader()
		{
			bool ctorOk = false;
			try
			{
				this.Init();
				ctorOk = true;
			}
			finally
			{
				if (!ctorOk)
				{
					this.CleanUpFailedCtor();
				}
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			GC.SuppressFinalize(this);
		}

		public CEldeniaFingerReader.FK_SCAN_STATE GetScanState()
		{
			return this.mScanState;
		}

		/// <summary>
		/// Casts the raw byte stored by SetNAKedCommand, so a byte with no matching member still
		/// comes back as that number.
		/// </summary>
		public ELDENIA_FK_COMMAND_TYPE GetNAKedCommand()
		{
			return (ELDENIA_FK_COMMAND_TYPE)this.mNAKedCommand;
		}

		public ELDENIA_FK_NAK_REASON GetNAKReason()
		{
			return (ELDENIA_FK_NAK_REASON)this.mNAKReason;
		}

		/// <summary>
		/// A null argument clears the stored info, and any other value replaces it.
		/// </summary>
		public void SetInfo(ELDENIA_FK_READER_INFO sInfo)
		{
			this.info = null;
			if (sInfo != null)
			{
				this.info = sInfo;
			}
		}

		public override void SetFKInfo(ELDENIA_FK_READER_INFO sInfo)
		{
			this.SetInfo(sInfo);
		}

		public ELDENIA_FK_READER_INFO GetInfo()
		{
			return this.info;
		}

		public override ELDENIA_FK_READER_INFO GetFKInfo()
		{
			return this.info;
		}

		private void SetNAKedCommand(byte aCommandType)
		{
			this.mNAKedCommand = aCommandType;
		}

		private void SetNAKReason(byte aReason)
		{
			this.mNAKReason = aReason;
		}

		private void Init()
		{
            this.family = ELDENIA_FAMILY.ELDENIA_FAMILY_FINGERKEY;
            // Both fragment counters start at 255 before any frame has been received.
            this.mTotalRxFragments = 255;
            this.mRxFragmentNum = 255;
            this.info = null;
		}
	}
}
