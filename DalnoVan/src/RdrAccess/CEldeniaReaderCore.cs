/*
 * Runs one command for a hand reader or a finger reader over a CEldeniaNetwork and decodes the
 * reply frame. LibDoCommand verifies the command data, checks the connection, holds the network
 * while LibSendCommand runs and then turns the wait result and any scan error into a single return
 * value. The network calls back into the override of LibScanResponse, which reads the frame byte
 * by byte with LibRxByte. Every byte read is logged in the first half of m_inbuf. Decoded payload
 * bytes go to mpData, the second half of the same allocation, so both scanners and
 * spRsp.FromBinary share that state.
 */
using System;
using System.Threading;

namespace DalnoVan.RdrAccess
{
    public abstract partial class CEldeniaReader
    {
        /// <summary>Size of the raw input buffer and of the decoded data buffer behind it.</summary>
        protected const int LEN_IN_BUF = 0x2000;

        protected CEldeniaReader()
        {
            // Every constructor runs CtorCommon first, so the buffers, mutex and defaults exist
            // before the address or network is set.
            CtorCommon();
        }

        /// <summary>With a com handle the reader builds its own network and attaches to it.</summary>
        protected CEldeniaReader(CEldeniaComHandle com, byte addr)
        {
            CtorCommon();
            address = addr;
            // This reader builds the network over the handle itself, and Attach hands the network
            // back through LibAttach.
            m_myNet = new CEldeniaNetwork(com);
            m_myNet.Attach(this);
        }

        /// <summary>On a shared network the reader is known by its address.</summary>
        protected CEldeniaReader(CEldeniaNetwork n, byte addr)
        {
            CtorCommon();
            address = addr;
            // Unlike the com-handle constructor, this one only stores the network and does not
            // call Attach.
            net = n;
        }

        private unsafe void CtorCommon()
        {
            // 30000 is the timeout kept for this mutex.
            m_mutex = new Mutex();
            m_mutexTimeout = 30000;
            // A single allocation of 2 * 0x2000 = 16384 zeroed bytes: the first 8192 hold the raw
            // received bytes and mpData points at the other 8192.
            m_inbuf = (byte*)eldenia_custom.EldeniaCustom.@new(2 * LEN_IN_BUF);
            mpData = m_inbuf + LEN_IN_BUF;
            m_inlen = 0;
            retries = 3;
            mIsEnabled = true;
            // The global exceptions setting is copied once here and is then read by LibDoCommand
            // for this reader.
            exceptions = CEldeniaGlobals.exceptions;
            // The address stays 0 only for the parameterless constructor; the other two overwrite
            // it.
            address = 0;
        }

        /// <summary>Called by CEldeniaNetwork.Attach.</summary>
        public void LibAttach(CEldeniaNetwork n)
        {
            LibSetNetwork(n);
        }

        protected int LibSetError(ELDENIA_ERROR err)
        {
            return _SetError(GetType().Name, 0, err);
        }

        /// <summary>Reads one byte within the com handle's receive timeout: 1 when one came.</summary>
        protected unsafe int LibRxByte(CEldeniaComHandle spCom, byte* b)
        {
            // Only a return of exactly 1 from RxByte counts as a byte; any other value reads as a
            // timeout to both scanners.
            return spCom.RxByte(b) == 1 ? 1 : 0;
        }

        protected unsafe void LibStoreInByte(byte b)
        {
            // Only the first 0x2000 bytes of a reply are kept. m_inlen and rxBytes still count
            // every byte, so m_inlen can exceed what the buffer holds.
            if (m_inlen < LEN_IN_BUF)
                m_inbuf[m_inlen] = b;
            m_inlen++;
            rxBytes++;
        }

        /// <summary>
        /// One command on the network: acquire it, build and send the frame, wait for the payload
        /// to scan the reply through LibScanResponse, release. 1 = ok; GetError() tells why not,
        /// or, with SetExceptions set, a CEldeniaErrorBase carrying that error is thrown.
        /// </summary>
        protected int LibDoCommand(int type, bool finger, CEldeniaCmdData cmd, CEldeniaRspData rsp)
        {
            // With exceptions at 0 the caller has to check the 0 return and read the error itself.
            int rc = LibTryCommand(type, finger, cmd, rsp);
            if (rc == 0 && exceptions != 0)
                throw new CEldeniaErrorBase(this);
            return rc;
        }

        /// <summary>LibDoCommand without the exceptions setting; the command data is verified first.</summary>
        private int LibTryCommand(int type, bool finger, CEldeniaCmdData cmd, CEldeniaRspData rsp)
        {
            // The error is cleared first so that IsSuccess below reflects only what this command
            // sets.
            ClearError();
            try
            {
                // Finger commands are gated by the fkVerifications switch and hand commands by
                // verifications. A null cmd skips verification entirely.
                if (cmd != null && (finger ? CEldeniaGlobals.fkVerifications : CEldeniaGlobals.verifications) != 0)
                    cmd.Verify();
            }
            catch (CEldeniaErrorBase e)
            {
                // A failed Verify stops the command before the network is touched, keeping both
                // the error and its code.
                return _SetError(GetType().Name, 0, e.GetError(), (int)e.GetErrorCode());
            }
            // The network is read once into n, so the acquire, send and release calls all go to
            // the same object.
            CEldeniaNetwork n = net;
            if (n == null || n.IsConnected() == 0)
            {
                LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_NOT_CONNECTED);
                return 0;
            }
            // Any result other than 1 from LibAcquire is reported as a busy network.
            if (n.LibAcquire(this) != 1)
            {
                LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_NETWORK_BUSY);
                return 0;
            }
            ELDENIA_WAIT_RESULT wr;
            try
            {
                // type arrives as a plain int and is cast back to the finger or hand command enum
                // chosen by finger.
                if (finger)
                    wr = n.LibSendCommand((ELDENIA_FK_COMMAND_TYPE)type, cmd, rsp);
                else
                    wr = n.LibSendCommand((ELDENIA_COMMAND_TYPE)type, cmd, rsp);
            }
            finally
            {
                // Release sits in finally, so the network is freed even when LibSendCommand
                // throws.
                n.LibRelease();
            }
            // A success needs both a complete wait and no error set during the scan. If the scan
            // set an error, a complete wait still returns 0 with that error.
            if (wr == ELDENIA_WAIT_RESULT.ELDENIA_WAIT_COMPLETE && IsSuccess() == 1)
                return 1;
            // A cancel always reports ABORTED, replacing any error the scan set.
            if (wr == ELDENIA_WAIT_RESULT.ELDENIA_WAIT_CANCELED)
                LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_ABORTED);
            else if (IsSuccess() == 1)
            {
                switch (wr)
                {
                    case ELDENIA_WAIT_RESULT.ELDENIA_WAIT_TIMEOUT:
                        LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RXTIMEOUT);
                        break;
                    case ELDENIA_WAIT_RESULT.ELDENIA_WAIT_BUSY:
                        LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_NETWORK_BUSY);
                        break;
                    default:
                        // Every other wait result that is not complete is reported as a response
                        // error.
                        LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE);
                        break;
                }
            }
            return 0;
        }
    }

    public partial class CEldeniaHandReader
    {
        protected override int DoCommand(ELDENIA_COMMAND_TYPE cmdType, CEldeniaCmdData cmdData, CEldeniaRspData rspData)
        {
            // Hand commands go through the shared path with finger false, which selects the hand
            // verification switch and command enum.
            return LibDoCommand((int)cmdType, false, cmdData, rspData);
        }

        /// <summary>
        /// Scans one reply frame FF 0A ADDR TYPE LENlo [LENhi] DATA FCS: 1 = good reply decoded
        /// into spRsp; 0 = a good frame reporting failure (0x58, FAILED_CMD); -1 = no usable frame
        /// (timeout, bad FCS, other address), which the network retries.
        /// </summary>
        public override unsafe int LibScanResponse(CEldeniaComHandle spCom, CEldeniaRspData spRsp)
        {
            CEldeniaFCS fcsCheck = new CEldeniaFCS();
            byte b = 0;
            byte type = 0;
            byte fcsLo = 0;
            int len = 0;
            int n = 0;
            bool addrOk = false;
            bool fcsOk = false;
            // The raw log restarts at each scan, so it holds only the current attempt.
            m_inlen = 0;
            m_scanState = SCAN_STATE.SS_SYNC;
            while (m_scanState != SCAN_STATE.DONE)
            {
                if (LibRxByte(spCom, &b) != 1)
                {
                    LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RXTIMEOUT);
                    return -1;
                }
                // Every byte is logged, including the pad and noise bytes skipped while syncing.
                LibStoreInByte(b);
                switch (m_scanState)
                {
                    case SCAN_STATE.SS_SYNC:
                        // Pad bytes (FF) and noise before the start byte are skipped.
                        if (b == 0x0A)
                        {
                            // The FCS starts after the 0x0A start byte, so it covers ADDR, TYPE,
                            // the length bytes and the data.
                            fcsCheck.Clear();
                            m_scanState = SCAN_STATE.ADDR;
                        }
                        break;
                    case SCAN_STATE.ADDR:
                        fcsCheck.Update(b);
                        // When this reader's own address is the broadcast address, a reply from
                        // any address is accepted.
                        addrOk = b == address || address == (byte)ELDENIA_WELL_KNOWN_ADDRESSES.ELDENIA_BROADCAST_ADDRESS;
                        m_scanState = SCAN_STATE.TYPE;
                        break;
                    case SCAN_STATE.TYPE:
                        fcsCheck.Update(b);
                        type = b;
                        m_scanState = SCAN_STATE.LENL;
                        break;
                    case SCAN_STATE.LENL:
                        fcsCheck.Update(b);
                        len = b;
                        // The high bit of TYPE means a two-byte length. For example, TYPE 0x85
                        // with LENlo 0x10 and LENhi 0x01 gives len 0x0110 = 272, and the TYPE is
                        // later masked to 0x05.
                        if ((type & 0x80) != 0)
                            m_scanState = SCAN_STATE.LENH;
                        else
                            m_scanState = len > 0 ? SCAN_STATE.DATA1 : SCAN_STATE.FCSL;
                        break;
                    case SCAN_STATE.LENH:
                        fcsCheck.Update(b);
                        len |= b << 8;
                        // Only a two-byte length can exceed 0x2000; a one-byte length is at most
                        // 255 and needs no check.
                        if (len > LEN_IN_BUF)
                        {
                            LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE);
                            return -1;
                        }
                        m_scanState = len > 0 ? SCAN_STATE.DATA1 : SCAN_STATE.FCSL;
                        break;
                    case SCAN_STATE.DATA1:
                        fcsCheck.Update(b);
                        // n never passes len, and len is at most LEN_IN_BUF, so the data stays
                        // inside mpData.
                        mpData[n++] = b;
                        if (n >= len)
                            m_scanState = SCAN_STATE.FCSL;
                        break;
                    case SCAN_STATE.FCSL:
                        if (Module1.fcsType == 1)
                        {
                            // With the one-byte checksum, the FCS byte must bring the sum to 0
                            // modulo 256; for example, a checksum of 0xF3 needs an FCS byte of
                            // 0x0D.
                            fcsOk = (byte)(fcsCheck.Checksum() + b) == 0;
                            m_scanState = SCAN_STATE.DONE;
                        }
                        else
                        {
                            fcsLo = b;
                            m_scanState = SCAN_STATE.FCSH;
                        }
                        break;
                    case SCAN_STATE.FCSH:
                        // With the two-byte form the low byte comes first, which is the reverse of
                        // the finger reader's frame.
                        fcsOk = fcsLo == fcsCheck.LoByte() && b == fcsCheck.HiByte();
                        m_scanState = SCAN_STATE.DONE;
                        break;
                }
            }
            // The whole frame is read before the address and FCS are judged, so a bad frame is
            // always consumed completely before the -1 return.
            if (!fcsOk || !addrOk)
            {
                LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE);
                return -1;
            }
            // The length flag is stripped, so currentResponseType and rspType hold only the type
            // number.
            type = (byte)(type & 0x7F);
            currentResponseType = type;
            if (type == (byte)ELDENIA_RESPONSE_TYPE.ELDENIA_RESP_UNABLE_TO_COMPLETE)
            {
                LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE);
                return 0;
            }
            bool isStatus = type == (byte)ELDENIA_RESPONSE_TYPE.ELDENIA_RESP_HERE_IS_STATUS;
            if (spRsp != null)
            {
                // A plain status where a longer reply was asked for is the wrong reply.
                if (isStatus && spRsp.len > 3)
                {
                    LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_WRONGTYPE);
                    return 0;
                }
                spRsp.rspType = type;
                // spRsp gets the type and length before FromBinary decodes mpData.
                spRsp.rspLen = (ushort)len;
                if (spRsp.FromBinary(mpData) != 1)
                {
                    LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE);
                    return 0;
                }
            }
            // This runs even when spRsp is null. A status reply with the FAILED_CMD bit set in its
            // second data byte is a valid frame, but the call fails with 0.
            if (isStatus && len >= 2 && (mpData[1] & (byte)ELDENIA_MONSTAT.ELDENIA_SYS_STAT1_FAILED_CMD) != 0)
            {
                LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE);
                return 0;
            }
            return 1;
        }

        public void SetInfo(ELDENIA_READER_INFO sInfo)
        {
            this.info = sInfo;
        }

        /// <summary>Clean-up after a failed constructor.</summary>
        private void CleanUpFailedCtor()
        {
            base.Dispose();
        }
    }

    public partial class CEldeniaFingerReader
    {
        protected override int DoCommand(ELDENIA_FK_COMMAND_TYPE cmdType, CEldeniaCmdData cmdData, CEldeniaRspData rspData)
        {
            // Finger commands pass finger true, so fkVerifications gates Verify and the FK command
            // enum is used.
            return LibDoCommand((int)cmdType, true, cmdData, rspData);
        }

        private unsafe int LibRxHexByte(CEldeniaComHandle spCom, byte* b)
        {
            byte hi, lo;
            // Both characters must arrive; a timeout on either one fails the whole byte.
            if (LibRxByte(spCom, &hi) != 1 || LibRxByte(spCom, &lo) != 1)
                return 0;
            // The raw characters are logged here rather than in the scan loop, so the log keeps
            // the ASCII form.
            LibStoreInByte(hi);
            LibStoreInByte(lo);
            *b = (byte)((CEldeniaComBase.FromAsciiHex(hi) << 4) | CEldeniaComBase.FromAsciiHex(lo));
            return 1;
        }

        /// <summary>
        /// Scans one reply frame FF 0C 0A 3E ADDR TOT FRAG, then in ASCII hex LENhi LENlo [TYPE]
        /// DATA FCS, then FF. TYPE (counted in LEN) comes only in fragment 1. Returns as the hand
        /// reader's scan; a NAK (0x15, [command, reason]) sets ELDENIA_ERROR_FK_NAK.
        /// </summary>
        public override unsafe int LibScanResponse(CEldeniaComHandle spCom, CEldeniaRspData spRsp)
        {
            CEldeniaFCS fcsCheck = new CEldeniaFCS();
            byte b = 0;
            byte type = 0;
            byte fcsHi = 0;
            int len = 0;
            int n = 0;
            bool addrOk = false;
            bool fcsOk = false;
            m_inlen = 0;
            // Scanning starts at 0x0C; the leading FF is skipped as noise while waiting for it.
            mScanState = FK_SCAN_STATE.FK_ESYNC2;
            while (mScanState != FK_SCAN_STATE.FK_DONE)
            {
                // The code relies on the order of FK_SCAN_STATE: every state after FK_FRAG_NUM
                // reads one byte decoded from two hex characters.
                bool hex = mScanState > FK_SCAN_STATE.FK_FRAG_NUM;
                int got = hex ? LibRxHexByte(spCom, &b) : LibRxByte(spCom, &b);
                if (got != 1)
                {
                    LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RXTIMEOUT);
                    return -1;
                }
                if (!hex)
                    LibStoreInByte(b);
                switch (mScanState)
                {
                    case FK_SCAN_STATE.FK_ESYNC2:
                        if (b == 0x0C)
                        {
                            fcsCheck.Clear();
                            // Unlike the hand frame, the FCS here includes the sync bytes 0C 0A
                            // 3E.
                            fcsCheck.Update(b);
                            mScanState = FK_SCAN_STATE.FK_ESYNC3;
                        }
                        break;
                    case FK_SCAN_STATE.FK_ESYNC3:
                        fcsCheck.Update(b);
                        // A wrong second or third sync byte drops the scan back to hunting for
                        // 0x0C.
                        mScanState = b == 0x0A ? FK_SCAN_STATE.FK_ESYNC4 : FK_SCAN_STATE.FK_ESYNC2;
                        break;
                    case FK_SCAN_STATE.FK_ESYNC4:
                        fcsCheck.Update(b);
                        mScanState = b == 0x3E ? FK_SCAN_STATE.FK_ADDR : FK_SCAN_STATE.FK_ESYNC2;
                        break;
                    case FK_SCAN_STATE.FK_ADDR:
                        fcsCheck.Update(b);
                        addrOk = b == address || address == (byte)ELDENIA_WELL_KNOWN_ADDRESSES.ELDENIA_BROADCAST_ADDRESS;
                        mScanState = FK_SCAN_STATE.FK_TOTAL_FRAGS;
                        break;
                    case FK_SCAN_STATE.FK_TOTAL_FRAGS:
                        fcsCheck.Update(b);
                        // The fragment counts arrive as ASCII digits, so for example '3' (0x33)
                        // gives 3.
                        mTotalRxFragments = (byte)(b - 0x30);
                        mScanState = FK_SCAN_STATE.FK_FRAG_NUM;
                        break;
                    case FK_SCAN_STATE.FK_FRAG_NUM:
                        fcsCheck.Update(b);
                        mRxFragmentNum = (byte)(b - 0x30);
                        mScanState = FK_SCAN_STATE.FK_LENH;
                        break;
                    case FK_SCAN_STATE.FK_LENH:
                        fcsCheck.Update(b);
                        len = b << 8;
                        mScanState = FK_SCAN_STATE.FK_LENL;
                        break;
                    case FK_SCAN_STATE.FK_LENL:
                        fcsCheck.Update(b);
                        len |= b;
                        if (len > LEN_IN_BUF)
                        {
                            LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE);
                            return -1;
                        }
                        // LEN counts the TYPE byte in fragment 1, so a LEN of 5 there means TYPE
                        // plus 4 data bytes, and len drops to 4.
                        if (mRxFragmentNum == 1 && len > 0)
                        {
                            len--;
                            mScanState = FK_SCAN_STATE.FK_TYPE;
                        }
                        else
                            mScanState = len > 0 ? FK_SCAN_STATE.FK_DATA1 : FK_SCAN_STATE.FK_FCSH;
                        break;
                    case FK_SCAN_STATE.FK_TYPE:
                        fcsCheck.Update(b);
                        type = b;
                        mScanState = len > 0 ? FK_SCAN_STATE.FK_DATA1 : FK_SCAN_STATE.FK_FCSH;
                        break;
                    case FK_SCAN_STATE.FK_DATA1:
                        fcsCheck.Update(b);
                        mpData[n++] = b;
                        if (n >= len)
                            mScanState = FK_SCAN_STATE.FK_FCSH;
                        break;
                    case FK_SCAN_STATE.FK_FCSH:
                        if (Module1.fcsType == 1)
                        {
                            fcsOk = (byte)(fcsCheck.Checksum() + b) == 0;
                            mScanState = FK_SCAN_STATE.FK_DONE;
                        }
                        else
                        {
                            fcsHi = b;
                            mScanState = FK_SCAN_STATE.FK_FCSL;
                        }
                        break;
                    case FK_SCAN_STATE.FK_FCSL:
                        // Here the high byte comes first.
                        fcsOk = fcsHi == fcsCheck.HiByte() && b == fcsCheck.LoByte();
                        mScanState = FK_SCAN_STATE.FK_DONE;
                        break;
                }
            }
            // The closing FF.
            if (LibRxByte(spCom, &b) == 1)
                LibStoreInByte(b);
            if (!fcsOk || !addrOk)
            {
                LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE);
                return -1;
            }
            // For fragments after the first this stores 0, since no TYPE was read.
            currentResponseType = type;
            if (mRxFragmentNum == 1 && type == (byte)ELDENIA_FK_RESPONSE_TYPE.ELDENIA_FK_RESP_NAK)
            {
                // The NAKed command and its reason come from the first two data bytes, with 0 for
                // any byte the reply did not carry.
                SetNAKedCommand(len > 0 ? mpData[0] : (byte)0);
                SetNAKReason(len > 1 ? mpData[1] : (byte)0);
                LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_FK_NAK);
                return 0;
            }
            if (spRsp != null)
            {
                if (mRxFragmentNum == 1)
                    spRsp.rspType = type;
                spRsp.rspLen = (ushort)len;
                if (spRsp.FromBinary(mpData) != 1)
                {
                    LibSetError(ELDENIA_ERROR.ELDENIA_ERROR_RESPONSE);
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>Clean-up after a failed constructor.</summary>
        private void CleanUpFailedCtor()
        {
            base.Dispose();
        }
    }
}
