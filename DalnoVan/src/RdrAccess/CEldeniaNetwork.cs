/*
 * Owns one link that several readers share. It keeps a growable array of attached readers, builds
 * command frames for the current owner in unmanaged buffers, and exposes counters and
 * cancellation. LibBuildCommand writes a framed command with a frame check sequence for either the
 * fingerkey or the handkey protocol. It leaves the bytes to send in m_outBuf and their count in
 * m_outLen. m_owner supplies the address byte, so it must be set before a frame is built.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess
{
	public partial class CEldeniaNetwork : CEldeniaWaitObject
	{
		public CEldeniaComHandle com;
		public CEldeniaRspData rsp;
		public CEldeniaEvent m_pStartEvent;
		public CEldeniaEvent m_pCompletionEvent;
		public uint m_dwCompletionTimeout;
		public CEldeniaReader m_owner;
		/// <summary>
		/// This is the unmanaged send buffer: both command builders leave their final frame here,
		/// and Dispose frees it with Module1.delete.
		/// </summary>
		public unsafe byte* m_outBuf;
		public uint m_outLen;

		private bool mIsEnabled;
		private int mLastCommandTicks;
		private uint m_dwOpenTimeout;
		private int sendOnly;
		private uint m_retries;
		private CEldeniaEvent m_pThreadIsDeadEvent;
		private Mutex m_pOpenMutex;
		private Thread m_pThread;
		private int shutdown;
		private CEldeniaReader[] units;
		private uint numUnits;
		private uint numAlloc;
		/// <summary>
		/// Scratch buffer that holds the binary fingerkey frame before it is converted to ASCII hex
		/// in m_outBuf.
		/// </summary>
		private unsafe byte* m_buildBuf;
		private uint m_buildLen;
		private CEldeniaCmdData currentCommandData;
		private CEldeniaRspData currentResponseData;
		private byte currentCommandType;
		private ushort txWaitThreshold;
		private int retransCount;
		private int txMsgCount;
		private int rxMsgCount;
		private int txBytes;
		private string mpNetworkName;

		public CEldeniaNetwork(CEldeniaComHandle aComHandle)
		{
			bool ctorOk = false;
			try
			{
				this.Init();
				com = aComHandle;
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

		public CEldeniaNetwork()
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

		public override unsafe void Dispose()
		{
			// Setting shutdown and then the start event wakes the worker so it sees the flag. The
			// wait for the thread-dead event is capped at 30000 ms.
			this.shutdown = 1;
			this.m_pStartEvent.Set();
			this.m_pThreadIsDeadEvent.WaitOne(30000);
			if (this.com != null)
			{
				this.com.Dispose();
			}
			if (this.m_outBuf != null)
			{
				Module1.delete(this.m_outBuf);
			}
			if (this.m_buildBuf != null)
			{
				Module1.delete(this.m_buildBuf);
			}
			this.m_pThreadIsDeadEvent.Dispose();
			this.m_pCompletionEvent.Dispose();
			// Detach removes units[0] and decrements numUnits, so repeatedly detaching the first
			// entry empties the array.
			if (this.numUnits > 0)
			{
				do
				{
					this.Detach(this.units[0]);
				}
				while (this.numUnits > 0);
			}
			base.Dispose();
			GC.SuppressFinalize(this);
		}

		public void Attach(CEldeniaReader aReader)
		{
			int i = 0;
			uint count = this.numUnits + 1;
			this.numUnits = count;
			uint oldAlloc = this.numAlloc;
			// Capacity grows in steps of 32: the first Attach allocates 32 slots, and the 33rd
			// copies those 32 into a 64-slot array.
			if (count > oldAlloc)
			{
				int oldLength = (int)oldAlloc;
				uint newAlloc = oldAlloc + 32;
				this.numAlloc = newAlloc;
				CEldeniaReader[] grown = new CEldeniaReader[newAlloc];
				if (oldLength > 0)
				{
					do
					{
						grown[i] = this.units[i];
						i = i + 1;
					}
					while (i < oldLength);
				}
				this.units = grown;
			}
			this.units[(int)this.numUnits - 1] = aReader;
			aReader.LibAttach(this);
		}

		public void Detach(CEldeniaReader aReader)
		{
			uint i = 0;
			if (0 < this.numUnits)
			{
				do
				{
					if (this.units[(int)i] == aReader)
					{
						// Shifts each later entry one slot left so the array stays packed. For
						// example, removing B from [A,B,C] gives [A,C] with numUnits 2.
						if (i < this.numUnits - 1)
						{
							uint j = i;
							do
							{
								uint next = j + 1;
								this.units[(int)j] = this.units[(int)next];
								j = next;
							}
							while (j < this.numUnits - 1);
						}
						this.numUnits = this.numUnits - 1;
						aReader.LibSetNetwork(null);
					}
					i = i + 1;
				}
				while (i < this.numUnits);
			}
		}

		public uint GetNumUnits()
		{
			return this.numUnits;
		}

		public CEldeniaComHandle GetCom()
		{
			return this.com;
		}

		public void SetCom(CEldeniaComHandle aComHandle)
		{
			this.com = aComHandle;
		}

		public void ReleaseCom()
		{
			this.com = null;
		}

		public int IsConnected()
		{
			int result = 0;
			if (this.com != null)
			{
				result = this.com.IsConnected();
			}
			return result;
		}

		public void SetNetworkName(string spNetworkName)
		{
			this.mpNetworkName = spNetworkName;
		}

		public string GetNetworkName()
		{
			return this.mpNetworkName;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool CompareNetworkName(string aName)
		{
			return 0 == this.mpNetworkName.CompareTo(aName);
		}

		public int LibRelease()
		{
			this.m_owner = null;
			// Mutex.ReleaseMutex must run on the thread that acquired the mutex, or it throws.
			this.m_pOpenMutex.ReleaseMutex();
			return 1;
		}

		public int LibCancelCommand(uint timeout)
		{
			this.com.CancelIo();
			// CancelIo stops pending I/O first, and the result is 1 only when CancelWaiting
			// returns 1.
			return (this.CancelWaiting(timeout) == 1 ? 1 : 0);
		}

		public CEldeniaReader LibGetCurrentOwner()
		{
			return this.m_owner;
		}

		public int GetRetransCount()
		{
			return this.retransCount;
		}

		public int GetTxMsgCount()
		{
			return this.txMsgCount;
		}

		public int GetRxMsgCount()
		{
			return this.rxMsgCount;
		}

		public int GetTxByteCount()
		{
			return this.txBytes;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsEnabled()
		{
			return this.mIsEnabled;
		}

		public int GetLastCommandTicks()
		{
			return this.mLastCommandTicks;
		}

		public void SetLastCommandTicks(int sTicks)
		{
			this.mLastCommandTicks = sTicks;
		}

		private unsafe void LibBuildCommand(ELDENIA_FK_COMMAND_TYPE type, CEldeniaCmdData cmd)
		{
			byte* p = this.m_buildBuf;
			int len;
			if (cmd == null)
			{
				len = 0;
			}
			else
			{
				len = cmd.GetLen();
			}
			// A first fragment, or no command at all, counts one extra byte for the type byte
			// written below. For example, a first fragment with 5 data bytes gives a length of 6.
			ushort dataLen = (ushort)len;
			if (cmd == null || 1 == cmd.mFragmentNum)
			{
				dataLen = (ushort)(dataLen + 1);
			}
			byte typeByte = (byte)type;
			CEldeniaFCS fcs = new CEldeniaFCS();
			int asciiDigit;
			*p++ = 255;
			*p++ = 12;
			fcs.Update(12);
			*p++ = 10;
			fcs.Update(10);
			*p++ = 62;
			fcs.Update(62);
			*p++ = this.m_owner.GetAddress();
			fcs.Update(this.m_owner.GetAddress());
			if (cmd == null)
			{
				asciiDigit = 49;
			}
			else
			{
				// With no command, both fragment fields are 49. Otherwise fragment number n is
				// written as n + 48, so fragment 1 gives 49.
				asciiDigit = cmd.GetAsciiTotalFragments();
			}
			*p++ = (byte)asciiDigit;
			if (cmd == null)
			{
				asciiDigit = 49;
			}
			else
			{
				asciiDigit = cmd.GetAsciiTotalFragments();
			}
			fcs.Update((byte)asciiDigit);
			if (cmd == null)
			{
				asciiDigit = 49;
			}
			else
			{
				asciiDigit = (byte)(cmd.mFragmentNum + 48);
			}
			*p++ = (byte)asciiDigit;
			if (cmd == null)
			{
				asciiDigit = 49;
			}
			else
			{
				asciiDigit = (byte)(cmd.mFragmentNum + 48);
			}
			fcs.Update((byte)asciiDigit);
			// The fingerkey length goes high byte first.
			byte hi = (byte)(dataLen >> 8 & 255);
			*p++ = hi;
			fcs.Update(hi);
			byte lo = (byte)(dataLen & 255);
			*p++ = lo;
			fcs.Update(lo);
			if (cmd == null || 1 == cmd.mFragmentNum)
			{
				*p++ = typeByte;
				fcs.Update(typeByte);
			}
			if (cmd != null)
			{
				uint cmdLen = (uint)cmd.GetLen();
				cmd.ToBinary(p);
				fcs.Update(p, cmdLen);
				p = p + cmdLen;
			}
			// fcsType 0 appends the two FCS bytes high byte first, and 1 appends the negated
			// checksum as one byte. Any other value appends no check bytes.
			switch (Module1.fcsType)
			{
				case 0:
				{
					*p++ = fcs.HiByte();
					*p++ = fcs.LoByte();
					break;
				}
				case 1:
				{
					*p++ = (byte)(-fcs.Checksum());
					break;
				}
			}
			int buildLen = (int)(p - this.m_buildBuf);
			this.m_buildLen = (uint)buildLen;
			// The binary frame is converted to ASCII hex in m_outBuf, then a 255 is appended after
			// it and counted in m_outLen.
			int hexLen = CEldeniaComBase.ToAsciiHex(this.m_outBuf, this.m_buildBuf, 7, buildLen);
			this.m_outLen = (uint)hexLen;
			this.m_outBuf[hexLen] = 255;
			this.m_outLen = this.m_outLen + 1;
		}

		private unsafe void LibBuildCommand(ELDENIA_COMMAND_TYPE type, CEldeniaCmdData cmd)
		{
			byte* p = this.m_outBuf;
			int len;
			if (cmd == null)
			{
				len = 0;
			}
			else
			{
				len = cmd.GetLen();
			}
			ushort dataLen = (ushort)len;
			byte typeByte = (byte)type;
			// Lengths of 256 or more set the type's top bit, which also makes the frame carry a
			// high length byte after the low one. For example, 300 gives low byte 44, high byte 1
			// and the type with 128 added.
			if (dataLen >= 256)
			{
				typeByte = (byte)(typeByte | 128);
			}
			CEldeniaFCS fcs = new CEldeniaFCS();
			*p++ = 255;
			*p++ = 10;
			*p++ = this.m_owner.GetAddress();
			fcs.Update(this.m_owner.GetAddress());
			*p++ = typeByte;
			fcs.Update(typeByte);
			byte lo = (byte)(dataLen & 255);
			*p++ = lo;
			fcs.Update(lo);
			if ((typeByte & 128) != 0)
			{
				byte hi = (byte)(dataLen >> 8 & 255);
				*p++ = hi;
				fcs.Update(hi);
			}
			if (cmd != null)
			{
				cmd.ToBinary(p);
				int cmdLen = cmd.GetLen();
				fcs.Update(p, (uint)cmdLen);
				p = cmd.GetLen() + p;
			}
			switch (Module1.fcsType)
			{
				// Unlike the fingerkey frame, the two-byte FCS here goes low byte first.
				case 0:
				{
					*p++ = fcs.LoByte();
					*p++ = fcs.HiByte();
					break;
				}
				case 1:
				{
					*p++ = (byte)(-fcs.Checksum());
					break;
				}
			}
			*p = 255;
			// The closing 255 is counted in m_outLen even though p is not advanced past it.
			this.m_outLen = (uint)(p - this.m_outBuf + 1);
		}

		private CEldeniaCmdData GetCurrentCommandData()
		{
			return this.currentCommandData;
		}

		private CEldeniaRspData GetCurrentResponseData()
		{
			return this.currentResponseData;
		}

		private byte GetCurrentCommandType()
		{
			return this.currentCommandType;
		}

		private unsafe byte* GetOutBuf()
		{
			return this.m_outBuf;
		}

		private ushort GetOutLen()
		{
			return (ushort)this.m_outLen;
		}

		private void SetTxWaitThreshold(ushort x)
		{
			this.txWaitThreshold = x;
		}
	}
}
