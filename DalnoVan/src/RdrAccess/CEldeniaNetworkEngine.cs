using System;
using System.Threading;

namespace DalnoVan.RdrAccess
{
    /// <summary>
    /// The network engine: one command at a time for the reader that acquired it. The payload
    /// (transmit, scan the reply through the owner's LibScanResponse, retry) runs on the wait
    /// object's worker thread; the network has no thread of its own.
    /// </summary>
    public partial class CEldeniaNetwork
    {
        private const int LEN_OUT_BUF = 0x2000;

        private unsafe void Init()
        {
            m_pStartEvent = new CEldeniaEvent(false);
            m_pCompletionEvent = new CEldeniaEvent(true);
            m_pThreadIsDeadEvent = new CEldeniaEvent(true);
            // No thread of its own to wait for at Dispose.
            m_pThreadIsDeadEvent.Set();
            m_pThread = null;
            m_pOpenMutex = new Mutex();
            m_dwOpenTimeout = 30000;
            m_dwCompletionTimeout = 300000;
            m_retries = 3;
            units = null;
            numUnits = 0;
            numAlloc = 0;
            m_outBuf = (byte*)Module1.@new(LEN_OUT_BUF);
            m_buildBuf = (byte*)Module1.@new(LEN_OUT_BUF);
            m_outLen = 0;
            m_buildLen = 0;
            mIsEnabled = true;
            shutdown = 0;
            sendOnly = 0;
            mpNetworkName = "";
            // A canceled command ends the caller's wait too.
            SetNotifyOptions((uint)ELDENIA_WAIT_NOTIFY_OPTIONS.ELDENIA_WAIT_NOTIFY_CANCEL);
        }

        /// <summary>Clean-up after a failed constructor.</summary>
        private unsafe void CleanUpFailedCtor()
        {
            if (m_outBuf != null)
            {
                Module1.delete(m_outBuf);
                m_outBuf = null;
            }
            if (m_buildBuf != null)
            {
                Module1.delete(m_buildBuf);
                m_buildBuf = null;
            }
        }

        /// <summary>Takes the network for aReader (LibRelease gives it back): 1, or 0 on timeout.</summary>
        public int LibAcquire(CEldeniaReader aReader)
        {
            if (!m_pOpenMutex.WaitOne((int)m_dwOpenTimeout, false))
                return 0;
            m_owner = aReader;
            return 1;
        }

        public ELDENIA_WAIT_RESULT LibSendCommand(ELDENIA_COMMAND_TYPE type, CEldeniaCmdData cmd, CEldeniaRspData rspData)
        {
            LibBuildCommand(type, cmd);
            return LibRunCommand((byte)type, cmd, rspData);
        }

        public ELDENIA_WAIT_RESULT LibSendCommand(ELDENIA_FK_COMMAND_TYPE type, CEldeniaCmdData cmd, CEldeniaRspData rspData)
        {
            LibBuildCommand(type, cmd);
            return LibRunCommand((byte)type, cmd, rspData);
        }

        private ELDENIA_WAIT_RESULT LibRunCommand(byte type, CEldeniaCmdData cmd, CEldeniaRspData rspData)
        {
            currentCommandType = type;
            currentCommandData = cmd;
            currentResponseData = rspData;
            rsp = rspData;
            m_retries = m_owner.LibGetRetries();
            ELDENIA_WAIT_RESULT wr = StartPayload(m_pCompletionEvent, 0);
            if (wr != ELDENIA_WAIT_RESULT.ELDENIA_WAITING)
                return wr;
            if (!WaitForCompletion((int)m_dwCompletionTimeout))
            {
                LibCancelCommand(5000);
                return ELDENIA_WAIT_RESULT.ELDENIA_WAIT_TIMEOUT;
            }
            return GetWaitResult();
        }

        /// <summary>
        /// Transmit, then scan the reply; a missing or damaged reply is sent again up to the
        /// owner's retries, a reply reporting failure is not.
        /// </summary>
        protected override unsafe void payload()
        {
            CEldeniaReader owner = m_owner;
            ELDENIA_WAIT_RESULT wr = ELDENIA_WAIT_RESULT.ELDENIA_WAIT_TIMEOUT;
            uint tries = 0;
            while (true)
            {
                owner.times.txBeginTick = (uint)Environment.TickCount;
                txMsgCount++;
                txBytes += (int)m_outLen;
                if (com.TxBuf(m_outBuf, m_outLen) != 1)
                {
                    wr = ELDENIA_WAIT_RESULT.ELDENIA_WAIT_ERROR;
                    break;
                }
                owner.times.txEndTick = (uint)Environment.TickCount;
                if (sendOnly != 0)
                {
                    wr = ELDENIA_WAIT_RESULT.ELDENIA_WAIT_COMPLETE;
                    break;
                }
                owner.times.rxBeginTick = (uint)Environment.TickCount;
                int rc = owner.LibScanResponse(com, currentResponseData);
                owner.times.rxEndTick = (uint)Environment.TickCount;
                if (rc == 1)
                {
                    rxMsgCount++;
                    wr = ELDENIA_WAIT_RESULT.ELDENIA_WAIT_COMPLETE;
                    break;
                }
                if (rc == 0)
                {
                    rxMsgCount++;
                    wr = ELDENIA_WAIT_RESULT.ELDENIA_WAIT_ERROR;
                    break;
                }
                if (CancelRequested())
                {
                    wr = ELDENIA_WAIT_RESULT.ELDENIA_WAIT_CANCELED;
                    break;
                }
                if (++tries > m_retries)
                    break;
                retransCount++;
                com.PurgeRx();
                // The retry starts clean: a reply it gets is not failed by the try before.
                owner.ClearError();
            }
            SetLastCommandTicks((int)(owner.times.rxEndTick - owner.times.txBeginTick));
            StopWaiting(wr);
        }
    }
}
