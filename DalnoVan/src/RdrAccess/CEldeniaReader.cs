/*
 * Abstract base for a reader. It holds address, family, data rate, retries, network, name, receive
 * buffers and a mutex, and each setter returns the previous value. Callers serialise access with
 * LibAcquire, which waits on the mutex up to m_mutexTimeout, and LibRelease, which must follow a
 * successful acquire on the same thread. The virtual hooks for reader info, status, time slicing
 * and the command queue return null, 0 or do nothing unless a subclass overrides them. Subclasses
 * must supply LibScanResponse. Static helpers convert between strings and BCD bytes.
 */
using System;
using System.Linq;
using System.Threading;


namespace DalnoVan.RdrAccess
{
    public abstract partial class CEldeniaReader : CEldeniaErrorBase
    {
        #region member_variables
        public int exceptions;
        public ELDENIA_COM_TIMES times;
        protected ELDENIA_FAMILY family;
        protected byte address;
        protected uint dataRate;
        protected bool mIsEnabled;
        protected bool mIsAcquired;
        protected string mpReaderName;
        protected Mutex m_mutex;
        protected ELDENIA_FCS_TYPE fcs;
        protected CEldeniaNetwork net;
        protected CEldeniaNetwork m_myNet;
        protected int dataError;
        /// <summary>
        /// Milliseconds, cast to int and passed to WaitOne in LibAcquire.
        /// </summary>
        protected uint m_mutexTimeout;
        protected uint retries;
        protected uint m_inlen;//pure input length from wire
        protected int rxBytes;
        protected unsafe byte* m_inbuf; // raw inbuf
        protected unsafe byte* mpData; //data inbuf
        protected byte currentResponseType;
        protected int mBeaconRate;
        /// <summary>
        /// SetBeaconRate resets this to 0, as does ResetBeaconPulseCount.
        /// </summary>
        protected int mBeaconPulseCount;
        #endregion

        #region public_methods
        public virtual unsafe void Dispose()
        {
             // Frees only m_inbuf, then nulls it so a repeated call does nothing.
             if (m_inbuf != null)
             {
                  eldenia_custom.EldeniaCustom.delete(m_inbuf);
                  m_inbuf = null;
             }

             GC.SuppressFinalize(this);
        }

        public byte SetAddress(byte addr)
        {
            byte oldAddress = this.address;
            this.address = addr;
            return oldAddress;
        }

        public byte GetAddress()
        {
            return this.address;
        }

        public CEldeniaNetwork GetNetwork()
        {
            return this.net;
        }

        public int IsConnected()
        {
            // Reports 0 when no network is attached, otherwise whatever the network reports.
            return net == null ? 0 : net.IsConnected();
        }

        public bool IsAcquired()
        {
            return this.mIsAcquired;
        }

        public void SetIsAcquired(bool sFlag)
        {
            this.mIsAcquired = sFlag;
        }

        public int GetDataError()
        {
            return this.dataError;
        }

        public CEldeniaNetwork LibSetNetwork(CEldeniaNetwork np)
        {
            CEldeniaNetwork oldValue = this.net;
            this.net = np;
            return oldValue;
        }

        public CEldeniaNetwork SetNetwork(CEldeniaNetwork n)
        {
             return LibSetNetwork(n);
        }

        public uint LibSetDataRate(uint b)
        {
            uint oldRate = this.dataRate;
            this.dataRate = b;
            return oldRate;
        }

        public uint LibGetDataRate()
        {
            return this.dataRate;
        }

        public uint LibSetRetries(uint n)
        {
            uint oldRetries = this.retries;
            this.retries = n;
            return oldRetries;
        }

        public uint LibGetRetries()
        {
            return this.retries;
        }

        public int SetExceptions(int b)
        {
            int x = this.exceptions;
            this.exceptions = b;
            return x;
        }

        public int GetExceptions()
        {
            return this.exceptions;
        }

        public bool IsEnabled()
        {
            return this.mIsEnabled;
        }

        public string GetName()
        {
            return mpReaderName;
        }

        public void SetName(string str)
        {
            mpReaderName = str;
        }

        public virtual string GetStatusString()
        {
            return null;
        }

        public bool IsIdentical(CEldeniaReader spReader)
        {
            string readerName = spReader.mpReaderName;
            // Uses the culture-sensitive string.CompareTo. A null name on this reader, or a null
            // spReader, throws a NullReferenceException.
            return ((0 == mpReaderName.CompareTo(readerName)) ? true : false);
        }

        public ELDENIA_FCS_TYPE LibGetFCS()
        {
            // Reads Module1.fcsType, not this reader's own fcs field.
            return (ELDENIA_FCS_TYPE)Module1.fcsType;
        }

        public int LibAcquire()
        {
            // Returns 1 once the mutex is held. It returns 0 if the timeout passes first, in which
            // case LibRelease must not be called.
            if(m_mutex.WaitOne((int)m_mutexTimeout, false))
                return 1;
            else
                return 0;
        }

        public int LibRelease()
        {
            // Mutex.ReleaseMutex throws an ApplicationException when the calling thread does not
            // own the mutex.
            m_mutex.ReleaseMutex();
            return 1;
        }

        public ushort GetInLen()
        {
            // Truncated to ushort, so a length above 65535 wraps.
            return (ushort)m_inlen;
        }

        public int GetRxByteCount()
        {
            return rxBytes;
        }

        public byte GetCurrentResponseType()
        {
            return currentResponseType;
        }

        public unsafe byte* GetInBuf()
        {
            return m_inbuf;
        }

        public unsafe byte* GetDataBuf()
        {
            return mpData;
        }

        public virtual ELDENIA_FK_READER_INFO GetFKInfo()
        {
             return null;
        }

        public virtual void SetFKInfo(ELDENIA_FK_READER_INFO sInfo)
        {
        }

        public virtual ELDENIA_READER_INFO GetHKInfo()
        {
             return null;
        }

        public virtual void SetHKInfo(ELDENIA_READER_INFO sInfo)
        {
        }


        public int GetFlashVersion()
        {
             ELDENIA_FK_READER_INFO info = null;
             int flashVersion = 0;
             // Only the finger-key family has a flash version; every other family returns 0.
             if (ELDENIA_FAMILY.ELDENIA_FAMILY_FINGERKEY == family)
             {
                  info = GetFKInfo();
                  // When no info is cached, a finger reader fetches it with CmdGetReaderInfo and
                  // caches it through SetFKInfo, so later calls skip the command.
                  if (null == info)
                  {
                       info = new ELDENIA_FK_READER_INFO();
                       if(this is CEldeniaFingerReader)
                       {
                            CEldeniaFingerReader myFPReader = (CEldeniaFingerReader)this;
                            myFPReader.CmdGetReaderInfo(info);
                            SetFKInfo(info);
                       }
                  }
                  // If this object is not a CEldeniaFingerReader, info is the empty object created
                  // above and the flash version is read from it.
                  flashVersion = info.pPromDate.GetFlashVersion();
             }
             return flashVersion;
        }

	public static unsafe char[] BCDtoCharArray(byte[] aBCDArray)
	{
		int i;
		int bcdArrayLength = aBCDArray.Length;
			// Copies the managed bytes into an unmanaged buffer because BCDtoString takes a
			// pointer, and frees it once the text has been copied out.
			byte* pBCDArray = (byte*)eldenia_custom.EldeniaCustom.@new((uint)bcdArrayLength);

	 	for (i=0; i<bcdArrayLength; i++)
	 	{
			pBCDArray[i] = aBCDArray[i];
	 	}
	 	string helperStr = EldeniaUtilities.BCDtoString(pBCDArray, bcdArrayLength);
			char[] result = new char[helperStr.Length];

	 	for (i=0; i<helperStr.Length; i++)
	 	{
		 	result[i] = helperStr[i];
	 	}
			eldenia_custom.EldeniaCustom.delete(pBCDArray);
	 	return result;
	}

           public static unsafe  byte[] StringToBCD(string spString)
        {
            int i;
            // One byte per two digits, rounded up. For example, "12345" gives 5 % 2 + 5 / 2 = 3
            // bytes.
            int returnLen = (spString.Length % 2) + (spString.Length / 2);
            byte[] result = new byte[returnLen];
            byte* p = EldeniaUtilities.StringToBCD(spString, returnLen);

            //load result from ptr
            for (i = 0; i < returnLen; i++)
            {
                 // Copies returnLen bytes from the pointer returned by
                 // EldeniaUtilities.StringToBCD into the managed result.
                 result[i] = *(p + i);
            }
            return result;
        }

	public ELDENIA_FAMILY GetFamily()
	{
		return family;
	}

        public void SetFamily(ELDENIA_FAMILY x)
        {
            family = x;
        }

        public virtual int TimeSlice()
        {
            return 0;
        }

        public virtual int GetCommandQueueCount()
        {
             return 0;
        }

        protected int GetBeaconPulseCount()
        {
             return mBeaconPulseCount;
        }

        protected void ResetBeaconPulseCount()
        {
             mBeaconPulseCount = 0;
        }

        protected void SetBeaconRate(int beaconRate)
        {
             this.mBeaconRate = beaconRate;
             this.mBeaconPulseCount = 0;
        }

        protected int GetBeaconRate()
        {
             return this.mBeaconRate;
        }

        #endregion

        #region Abstract_methods
        /// <summary>
        /// Each concrete reader must implement how a response is read from spCom into spRsp.
        /// </summary>
        public abstract int LibScanResponse(CEldeniaComHandle spCom, CEldeniaRspData spRsp);
        #endregion
    }
}
