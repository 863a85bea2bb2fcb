using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess {
    //==========
    // CEldeniaComBase
    public partial class CEldeniaComBase : CEldeniaWaitObject
    {
        /// <summary>
        /// ASCII codes for the digits 0-9 followed by the uppercase letters A-F, indexed by nybble
        /// value.
        /// </summary>
        public static byte[] hexTable = new byte[16] {	
            0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 
			0x38, 0x39, 0x41, 0x42, 0x43, 0x44, 0x45, 0x46
        };
        protected string m_sName;
	    protected uint m_rxTimeout;
	    protected uint m_txMult;
	    protected uint m_txConstant;
	    protected uint m_dataRate;
	    protected uint m_txActual;
	    protected uint m_rxActual;
        //
        public override void Dispose()
        {
            base.Dispose();
            GC.SuppressFinalize(this);
        }
        //
        public int SetName(string name)
        {
            m_sName = name;
            return (1);
        }
        //
        public string GetName()
        {
            return (m_sName);
        }
        //
        public virtual int IsConnected()
        {
            return (0);
        }
        //
        // Character interface
	    
	    /**
        * @brief Transmit a character
        *
        * Characters are single bytes of data, in the range of 0x00 to 0x7F, decimal 0 to 127.
	    * 128 to 255 are not guaranteed to work. ASCII 128 is different that a char of 0xff. At the serial port 
	    * level this is OK, but a stream of single 'Transmit a char' calls used to send non-ASCII data 
	    * will definately not work.
	    *
	    *See Also: TxBuf()
	    * 
        * @return TRUE on success, -1 on error.
        */
	    public virtual int TxByte(sbyte ch) { 
            return (TxByte((byte)ch)); 
        }

	    /**
        * @return TRUE on success, NO_DATA Return value indicating receive terminated by timeout.
        */
	    //
        public unsafe virtual int RxByte(sbyte* ch)
        {
            return RxByte((byte*)ch);
        }

        public unsafe virtual int RxByte(byte* ch)
        {
            return RxBuf(ch, 1);
        }

	    //Buffer interface
	    //
	    public static byte FromAsciiHex(byte ch)
	    {
		    byte result;
		    //
		    result = 0;
		    //
            if ((byte)(ch - '0') <= (byte)('9'-'0'))
			    result = (byte)(ch - 48);
            else if ((byte)(ch - 'A') <= (byte)('F'-'A'))
			    result = (byte)((ch - 'A') + 10);
		    return (result);
	    }
    	
	    /**
        * @brief Transmit all of buffer
        *
        * Array's are same as character pointers, and come in pairs to transfer the passed-by size
	    * of the array. This is the second form of the buffer transmit.
	    *
	    *See Also: TxByte()
	    * 
        * @param  data Array of byte data to transmit from current position, 'data.count()' bytes in length
        * @return void
        */
        public unsafe virtual void TxBuf(byte[] data)
	    {
            int length = (data.Length);
		    //
		    IntPtr pArray = Marshal.AllocHGlobal(length);
		    Marshal.Copy(data, 0, pArray, length);
            byte* pBuf = (byte*)pArray.ToPointer();
		    TxBuf(pBuf, (uint)length);
		    Marshal.FreeHGlobal(pArray);
	    }

        /**
        * @brief Transmit all of a String's content.
        *
        * @param stringBuf is String type to transmit.
        * @return void
        */
        public unsafe virtual void TxBuf(string stringBuf)
        {
		    //Convert string to U8* ptr:
		    IntPtr pArray = Marshal.StringToHGlobalAnsi(stringBuf);
            byte* pBuf = (byte*)pArray.ToPointer();
		    // Sends stringBuf.Length bytes of the ANSI copy; characters that become several bytes
		    // under the ANSI code page would be cut off.
		    TxBuf(pBuf, (uint)stringBuf.Length);
		    IntPtr pFixed = new System.IntPtr(pBuf);	//Obtain in internal pointer for freeing.
		    Marshal.FreeHGlobal(pFixed);
	    }


	    /**
        * @brief Transmit all of buffer
        *
        * This is the byte-pointer based transmit. 'len' is the length, in bytes, to transmit from 'data' pointer.
	    * This buffer must be a pointer to unmanaged memory for transmit to complete.
	    *
	    *See Also: TxByte(), TxBuf(ArrayList^ data)
	    * 
        * @param  data byte pointer to buffer with contents for transmit.
	    * @param data SBC data buffer, as originally developed.
	    * @param len SBC length equivalent
	    *
        * @return TRUE for success, -1 for error
        */
        public unsafe virtual int TxBuf(byte* data, uint len)
	    {
            // This base version only echoes the data to the console and reports all bytes as sent;
            // derived channels must override it.
            string txt = new string((sbyte*)data, 0, (Int32)(len));
            System.Console.WriteLine("CEldeniaComBase::TxBuf(): Should be overridden in derived object. data = {0}",
                                    txt);
		    m_txActual = len;

            return(1);
	    }

	    /**
	     * @brief Receive buffer, blocking
        *
        * Blocking transmit receive operation. Stops when buffer is full, or receive timeout
	    * has expired. If a receive timeout is violated, 'rtnRxLength will return a positive number
	    * of characters received.
	    *
	    *See Also: TxByte(), TxBuf(ArrayList^ data)
	    * 
        * @return TRUE for success, -1 for error
        */
        public virtual unsafe void RxBuf(byte[] data, int* rtnRxLength)
	    {
            int actLen;
            int localMaxLen = data.Length;
		    IntPtr pArray = Marshal.AllocHGlobal(localMaxLen);
            byte* pBuf = (byte*)pArray.ToPointer();
            //
            RxBuf(pBuf, (uint)localMaxLen);
		    // Copies only the m_rxActual bytes that were received, which must not exceed
		    // data.Length.
		    actLen = (int)m_rxActual;
		    //
		    Marshal.Copy(pArray, data, 0, actLen);
		    *rtnRxLength = actLen;
		    //
		    Marshal.FreeHGlobal(pArray);
	    }

        //
	    /**
	    * @brief Transmit string except null at end of 'data'
	    *
	    * @return On success returns a String containing the dumpbuf string.
	    */
        public unsafe virtual string RxBuf(uint maxlen)
	    {
            string result;

		    IntPtr pArray = Marshal.AllocHGlobal((Int32)(maxlen));
            byte* pBuf = (byte*)pArray.ToPointer();
		    RxBuf(pBuf, maxlen);
		    IntPtr pFixed = new System.IntPtr(pBuf);
		    uint count =  m_rxActual;

            result = Marshal.PtrToStringAnsi(pFixed, (Int32)(count));
		    Marshal.FreeHGlobal(pArray);
		    return(result);
	    }
   
    	//
	    public virtual unsafe int RxBuf(byte* data, uint maxlen)
	    {
		    // This placeholder always reports one received byte, '#' (it writes nothing when
		    // maxlen is 0), so callers of the base class see dummy data.
		    m_rxActual = 1;
		    if (0 < maxlen)
                *(sbyte*)data = (sbyte)('#');

            return (1);
	    }
        //
        public static string ToHex(byte data)
        {
            return(ToHex(data, false));
        }
        //
        public static unsafe void DumpBuf(byte[] data)
	    {
            int length = (data.Length);
		    //
		    //Convert byte[] to byte* ptr:
		    IntPtr pArray = Marshal.AllocHGlobal(length);
		    Marshal.Copy(data, 0, pArray, length);
            DumpBuf((byte*)pArray.ToPointer(), (uint)length);
		    Marshal.FreeHGlobal(pArray); //Free temporary array
	    }

        /**
        * @brief Returns a String of size length, based on input data byte buffer.
        *
        * @return On success returns a String containing the dumpbuf string.
        */
        //
        public static unsafe string DumpBufToString(byte[] data, int length)
	    {
            string result;
		    //
		    //Convert byte[] to byte* ptr:
		    IntPtr pArray = Marshal.AllocHGlobal(length);
		    Marshal.Copy(data, 0, pArray, length);
            result = DumpBufPtrToString((byte*)pArray.ToPointer(), length);
		    Marshal.FreeHGlobal(pArray); //Free temporary array
		    //
		    return(result);
	    }

        /**
        * @brief Convert from the base 64 byte buffer ('data') to Ascii hex. Output is written to output buffer (baToBuf[])
        *
        *  data array is input base64 data, iLength is the length of the valid data
        * in array pToBuf, output buffer to hold a string of ASCII hex data after the function returns.
        *
        * @see toAsciiHex of the native SBC.
        *
        * @param pToBuf - array to hold results of conversion of pFromBuf base64 data to an Ascii hex string.
        * @param pFromBuf - native byte array for converion to buffer.
        * @param iStartingIndex - Starting point in pToBuf, normally 0.
        * @param length - length of pToBuf for conversion. 
        *
        * @return returns the number of array items in pToBuf that are valid
        */
        public unsafe static int ToAsciiHex(byte *pToBuf, byte *pFromBuf, int iStartingIndex, int iLength)
        {
            // The first iStartingIndex bytes are copied unchanged, then each byte from
            // iStartingIndex up to iLength becomes two hex characters. For example, with a start
            // of 1 and a length of 3, input 41 3C 0F yields 'A','3','C','0','F', returning 5.
            byte* pLocalTo, pFromBufChar;
            byte charValue, charValueOfNybble;
            int i;
            //
            pLocalTo = pToBuf;
            pFromBufChar = pFromBuf;
            for (i = 0; i < iStartingIndex; ++i)
            {
                pLocalTo[0] = *(pFromBufChar++);
                ++pLocalTo;
            }
            for (i = iStartingIndex; i < iLength; ++i)
            {
                charValue = *(pFromBufChar++);
                charValueOfNybble = (byte)((charValue & 0x00f0) >> 4);
                pLocalTo[0] = hexTable[charValueOfNybble];
                ++pLocalTo;
                charValueOfNybble = (byte)(charValue & 0x000f);
                pLocalTo[0] = hexTable[charValueOfNybble];
                ++pLocalTo;
            }
            //
            return (int)(pLocalTo - pToBuf);
        }
	    //
	    public unsafe static int ToAsciiHex(byte[] baToBuf, byte[] baFromBuf, int iStartingIndex, int iLength)
	    {
		    int length;
		    int iSizeOfNewBuf;
		    IntPtr pFromArray;
            byte *pFromBuf;
		    IntPtr pToArray;
            byte *pToBuf;
		    int returnLength;
		    //
		    length = (baFromBuf.Length);
		    pFromArray = Marshal.AllocHGlobal(length);
		    Marshal.Copy(baFromBuf, 0, pFromArray, length);
		    //
            pFromBuf = (byte*)(pFromArray.ToPointer());
            // The scratch buffer is sized to baToBuf, which must hold iStartingIndex +
            // 2*(iLength-iStartingIndex) bytes.
            iSizeOfNewBuf = baToBuf.Length;
            pToBuf = (byte*)Marshal.AllocHGlobal(iSizeOfNewBuf).ToPointer();
            returnLength = ToAsciiHex(pToBuf, pFromBuf, iStartingIndex, iLength);
		    pToArray = new IntPtr((void*)pToBuf);
            Marshal.Copy(pToArray, baToBuf, 0, returnLength);
		    //
		    Marshal.FreeHGlobal(pFromArray);
		    Marshal.FreeHGlobal(pToArray);
		    return(returnLength);//return the new length of baToBuf as opposed to base64
	    }
	    //
	    public static int ToAsciiHexBlock(byte[] baToBuf, byte[] baFromBuf, int iStartingIndex, int iLength)
	    {
		    return ToAsciiHex(baToBuf, baFromBuf, iStartingIndex, iLength);
	    }

        /**
         * @brief Purge receive and transmit queues
         *
         * @return TRUE on success, -1 on error.
         */
        public virtual int Purge()
	    {
            int result;
		    //
            if (((PurgeRx() != 0) && (PurgeTx() != 0)))
			    result = 1;
            else
			    result = 0;

            return(result);
	    }//Purge()
	    //
	    public virtual uint GetDataRate()
	    {
            return (m_dataRate);
	    }

        //Purge receive queue
        public virtual int PurgeRx()
	    {
            return (1);
	    }


        //Purge transmit queue
        public virtual int PurgeTx()
	    {
            return (1);
	    }

	    public virtual int SetRxTimeout(uint x)
	    {
		    m_rxTimeout = x;
            
            return(1);
	    }
	    //
	    //These functions do not go to the radio, they show the internal cached values...
	    //	they really cant be here...
	    public virtual uint LibGetRxTimeout()
	    {
            return (m_rxTimeout);
	    }

	    public virtual int LibSetDataRate(uint rate)
	    {
		    m_dataRate = rate;
            
            return (1);
	    }

	    public virtual uint LibGetTxTimeoutConstant()
	    {
            return(m_txConstant);
	    }

	    public virtual uint LibGetTxTimeoutMult()
	    {
            return(m_txMult);
	    }

        /**
         * @return returns count of bytes received
         */
	    public uint LibGetRxCount()
	    {
            return (m_rxActual);
	    }

        /**
         * @return returns count of bytes transmitted
         */
	    public uint LibGetTxCount()
	    {
            return (m_txActual);
	    }

	    /// <summary>
	    /// The multiplier is 10000 divided by the rate, with 9600 used for a zero rate and a
	    /// minimum of 1. For example, 9600 gives 1 and 2400 gives 4.
	    /// </summary>
	    public static uint LibRateToMult(uint rate)
	    {
		    uint result;
		    //
            if (rate == 0)
			    rate = 9600;//ELDENIA_DATA_RATE_default;
		    result = 10000 / rate;
		    if (result == 0)
			    result = 1;
            return (result);
	    }
	    //
	    public virtual int LibSetTxTimeout(uint mult, uint constant)
	    {
		    m_txMult = mult;
		    m_txConstant = constant;

            return(1);
	    }

	    protected virtual void ImplementRxTimeout(uint sRxTimeout)
	    {
	    }

	    protected internal virtual int CancelIo()
	    {
		    return(1);
	    }
    }

}
