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

		public CEldeniaNetwork(CEldeniaComHandle b)
		{
			bool flag = false;
			try
			{
				this.Init();
				com = b;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					this.uk();
				}
			}
		}

		public CEldeniaNetwork()
		{
			bool flag = false;
			try
			{
				this.Init();
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					this.uk();
				}
			}
		}

		public override unsafe void Dispose()
		{
			this.shutdown = 1;
			this.m_pStartEvent.Set();
			this.m_pThreadIsDeadEvent.WaitOne(30000);
			CEldeniaComHandle uu = this.com;
			if (uu != null)
			{
				uu.Dispose();
			}
			byte* numPointer = this.m_outBuf;
			if (numPointer != null)
			{
				Module1.delete((void*)numPointer);
			}
			byte* numPointer1 = this.m_buildBuf;
			if (numPointer1 != null)
			{
				Module1.delete((void*)numPointer1);
			}
			this.m_pThreadIsDeadEvent.Dispose();
			this.m_pCompletionEvent.Dispose();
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
			int num = 0;
			uint num1 = this.numUnits + 1;
			this.numUnits = num1;
			uint num2 = this.numAlloc;
			if (num1 > num2)
			{
				int length = (int)num2;
				uint num3 = num2 + 32;
				this.numAlloc = num3;
				CEldeniaReader[] eldeniaReaderArray = new CEldeniaReader[num3];
				if (length > 0)
				{
					do
					{
						eldeniaReaderArray[num] = this.units[num];
						num = num + 1;
					}
					while (num < length);
				}
				this.units = eldeniaReaderArray;
			}
			this.units[(int)this.numUnits - 1] = aReader;
			aReader.xk(this);
		}

		public void Detach(CEldeniaReader aReader)
		{
			uint num = 0;
			if (0 < this.numUnits)
			{
				do
				{
					if (this.units[(int)num] == aReader)
					{
						if (num < this.numUnits - 1)
						{
							uint num1 = num;
							do
							{
								CEldeniaReader[] eldeniaReaderArray = this.units;
								uint num2 = num1 + 1;
								eldeniaReaderArray[(int)num1] = eldeniaReaderArray[(int)num2];
								num1 = num2;
							}
							while (num1 < this.numUnits - 1);
						}
						this.numUnits = this.numUnits - 1;
						aReader.LibSetNetwork((CEldeniaNetwork)null);
					}
					num = num + 1;
				}
				while (num < this.numUnits);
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
			int num = 0;
			CEldeniaComHandle eldeniaComHandle = this.com;
			if (eldeniaComHandle != null)
			{
				num = eldeniaComHandle.IsConnected();
			}
			return num;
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
			return (byte)(0 == this.mpNetworkName.CompareTo(aName) ? 1 : 0) != 0;
		}

		public int LibRelease()
		{
			this.m_owner = null;
			this.m_pOpenMutex.ReleaseMutex();
			return 1;
		}

		public int LibCancelCommand(uint timeout)
		{
			this.com.CancelIo();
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
			byte* numPointer = this.m_buildBuf;
			int len;
			if (cmd == null)
			{
				len = 0;
			}
			else
			{
				len = cmd.GetLen();
			}
			ushort num = (ushort)len;
			if (cmd == null || 1 == cmd.mFragmentNum)
			{
				num = (ushort)(num + 1);
			}
			byte num1 = (byte)type;
			CEldeniaFCS eldeniaFC = new CEldeniaFCS();
			int num2;
			*numPointer++ = 255;
			*numPointer++ = 12;
			eldeniaFC.Update((byte)12);
			*numPointer++ = 10;
			eldeniaFC.Update((byte)10);
			*numPointer++ = 62;
			eldeniaFC.Update((byte)62);
			*numPointer++ = this.m_owner.GetAddress();
			eldeniaFC.Update(this.m_owner.GetAddress());
			if (cmd == null)
			{
				num2 = 49;
			}
			else
			{
				num2 = cmd.GetAsciiTotalFragments();
			}
			*numPointer++ = (byte)num2;
			if (cmd == null)
			{
				num2 = 49;
			}
			else
			{
				num2 = cmd.GetAsciiTotalFragments();
			}
			eldeniaFC.Update((byte)num2);
			if (cmd == null)
			{
				num2 = 49;
			}
			else
			{
				num2 = (byte)(cmd.mFragmentNum + 48);
			}
			*numPointer++ = (byte)num2;
			if (cmd == null)
			{
				num2 = 49;
			}
			else
			{
				num2 = (byte)(cmd.mFragmentNum + 48);
			}
			eldeniaFC.Update((byte)num2);
			byte num3 = (byte)((uint)num >> 8 & 255);
			*numPointer++ = num3;
			eldeniaFC.Update(num3);
			byte num4 = (byte)(num & 255);
			*numPointer++ = num4;
			eldeniaFC.Update(num4);
			if (cmd == null || 1 == cmd.mFragmentNum)
			{
				*numPointer++ = num1;
				eldeniaFC.Update(num1);
			}
			if (cmd != null)
			{
				uint len1 = (uint)cmd.GetLen();
				cmd.ToBinary(numPointer);
				eldeniaFC.Update(numPointer, len1);
				numPointer = numPointer + len1;
			}
			switch (Module1.fcsType)
			{
				case 0:
				{
					*numPointer++ = eldeniaFC.HiByte();
					*numPointer++ = eldeniaFC.LoByte();
					break;
				}
				case 1:
				{
					*numPointer++ = (byte)(-eldeniaFC.Checksum());
					break;
				}
			}
			byte* numPointer1 = this.m_buildBuf;
			int num5 = (int)(numPointer - numPointer1);
			this.m_buildLen = (uint)num5;
			int num6 = CEldeniaComBase.ToAsciiHex(this.m_outBuf, numPointer1, 7, num5);
			this.m_outLen = (uint)num6;
			this.m_outBuf[num6] = 255;
			this.m_outLen = this.m_outLen + 1;
		}

		private unsafe void LibBuildCommand(ELDENIA_COMMAND_TYPE type, CEldeniaCmdData cmd)
		{
			byte* numPointer = this.m_outBuf;
			int len;
			if (cmd == null)
			{
				len = 0;
			}
			else
			{
				len = cmd.GetLen();
			}
			ushort num = (ushort)len;
			byte num1 = (byte)type;
			if (num >= 256)
			{
				num1 = (byte)(num1 | 128);
			}
			CEldeniaFCS eldeniaFC = new CEldeniaFCS();
			*numPointer++ = 255;
			*numPointer++ = 10;
			*numPointer++ = this.m_owner.GetAddress();
			eldeniaFC.Update(this.m_owner.GetAddress());
			*numPointer++ = num1;
			eldeniaFC.Update(num1);
			byte num3 = (byte)(num & 255);
			*numPointer++ = num3;
			eldeniaFC.Update(num3);
			if ((num1 & 128) != 0)
			{
				byte num4 = (byte)((uint)num >> 8 & 255);
				*numPointer++ = num4;
				eldeniaFC.Update(num4);
			}
			if (cmd != null)
			{
				cmd.ToBinary(numPointer);
				int len1 = cmd.GetLen();
				eldeniaFC.Update(numPointer, (uint)len1);
				numPointer = cmd.GetLen() + numPointer;
			}
			switch (Module1.fcsType)
			{
				case 0:
				{
					*numPointer++ = eldeniaFC.LoByte();
					*numPointer++ = eldeniaFC.HiByte();
					break;
				}
				case 1:
				{
					*numPointer++ = (byte)(-eldeniaFC.Checksum());
					break;
				}
			}
			*numPointer = 255;
			this.m_outLen = (uint)(numPointer - this.m_outBuf + 1);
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
