/*
 * Sets up a handkey-family reader. The constructors run Init, and the network one also stores the
 * address and attaches to the network, calling CleanUpFailedCtor on any throw. The reader caches
 * reader info, a scan state, a listener flag and a prom version. It keeps its address in step with
 * setup commands that succeed.
 */
using System;
using System.Runtime.CompilerServices;

namespace DalnoVan.RdrAccess
{
	public partial class CEldeniaHandReader : CEldeniaCommands
	{
		public enum SCAN_STATE
		{
			SS_SYNC,
			ADDR,
			TYPE,
			LENL,
			LENH,
			DATA1,
			DATA2,
			FCSL,
			FCSH,
			DONE,
			PADD
		}

		private int e5;

		private int left;

		private ELDENIA_MODEL model;

		private ELDENIA_READER_INFO info;

		private uint promVersion;

		/// <summary>
		/// Until it is assigned, this holds the default 0, which is SS_SYNC.
		/// </summary>
		private CEldeniaHandReader.SCAN_STATE m_scanState;

		private int bListenerMode;

		public CEldeniaHandReader(CEldeniaComHandle com, byte addr) : base(com, addr)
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

		public CEldeniaHandReader(CEldeniaNetwork net, byte addr) : base(net, addr)
		{
			bool ctorOk = false;
			try
			{
				this.Init();
				// The address is set after Init and before Attach, so the reader already carries
				// addr when the network takes it.
				this.address = addr;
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

		public CEldeniaHandReader()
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

		public int CmdPutSetup(ELDENIA_SETUP_DATA pCmd)
		{
			return this.CmdPutSetup(pCmd, null);
		}

		/// <summary>
		/// The address from pCmd is adopted only when the base call returns 1, so a failed setup
		/// leaves the old address in place.
		/// </summary>
		public int CmdPutSetup(ELDENIA_SETUP_DATA pCmd, ELDENIA_STATUS pRsp)
		{
			byte newAddress;
			int result = base.CmdPutSetup(pCmd, pRsp);
			if (1 == result)
			{
				newAddress = pCmd.readerAddress;
				if (newAddress != this.address)
				{
					this.address = newAddress;
				}
			}
			return result;
		}

		public ELDENIA_READER_INFO GetInfo()
		{
			return this.info;
		}

		public override ELDENIA_READER_INFO GetHKInfo()
		{
			return this.info;
		}

		public override void SetHKInfo(ELDENIA_READER_INFO info)
		{
			this.SetInfo(info);
		}

		public CEldeniaHandReader.SCAN_STATE GetScanState()
		{
			return this.m_scanState;
		}

		protected void LibSetListenerMode()
		{
			// This is stored as an int flag, and Init resets it to 0.
			this.bListenerMode = 1;
		}

		private void Init()
		{
			this.family = ELDENIA_FAMILY.ELDENIA_FAMILY_HANDKEY;
			this.left = 0;
			this.info = null;
			this.bListenerMode = 0;
		}

		private int IsCommandComplete()
		{
			// Returns 1 when the network's StillWaiting reports 0, and 0 otherwise.
			return (this.net.StillWaiting() == 0 ? 1 : 0);
		}

		private uint GetPromVersion()
		{
			return this.promVersion;
		}
	}
}
