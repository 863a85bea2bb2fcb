/*
 * Moves bytes between the host and a reader over three transports: a serial-port handle, a TCP
 * socket and a telephone modem through TAPI. TxBuf and RxBuf share one contract. TxBuf returns 1
 * when every byte went out and -1 otherwise. RxBuf returns 1 when the buffer filled, 0 on a short
 * read and -1 on a failure. Each sets m_txActual or m_rxActual to the bytes actually moved. The
 * socket transport must have an address resolved before Connect, which may ping first. The modem
 * transport initialises TAPI for the first instance and registers each instance so the shared
 * callback thread can wake it.
 */
using System;
using System.Text;
using System.Threading;

namespace DalnoVan.RdrAccess
{
    public partial class CEldeniaComBase
    {
        /// <summary>Two upper-case hex digits, with "0x" in front when sbPrefix is set.</summary>
        public static string ToHex(byte data, bool sbPrefix)
        {
            // The high nibble (data >> 4) picks the first character and the low nibble the second;
            // for 0xA5 the table is read at index 10, then 5.
            string hex = ((char)hexTable[data >> 4]).ToString() + (char)hexTable[data & 0x0F];
            return sbPrefix ? "0x" + hex : hex;
        }

        /// <summary>The bytes as hex pairs separated by spaces, e.g. "FF 0A 01".</summary>
        public static unsafe string DumpBufPtrToString(byte* data, int length)
        {
            // Three characters per byte hold a digit pair plus a separator; a length of 0 gives an
            // empty string.
            StringBuilder sb = new StringBuilder(length * 3);
            for (int i = 0; i < length; i++)
            {
                // The space goes before every byte but the first, so the result has no trailing
                // space.
                if (i > 0)
                    sb.Append(' ');
                sb.Append(ToHex(data[i], false));
            }
            return sb.ToString();
        }

        public static unsafe void DumpBuf(byte* data, uint length)
        {
            // The uint length is cast to int, so a length above int.MaxValue turns negative and
            // only an empty line is printed.
            Console.WriteLine(DumpBufPtrToString(data, (int)length));
        }

        public virtual unsafe int TxByte(byte ch)
        {
            // Takes the address of the parameter's own copy and sends it as a one-byte buffer
            // through the overriding TxBuf, so the return codes are TxBuf's.
            return TxBuf(&ch, 1);
        }
    }

    /// <summary>Transfers through the handle's file (serial port) calls.</summary>
    public partial class CEldeniaComHandle
    {
        /// <summary>True once, after CancelIo asked the I/O in flight to stop.</summary>
        protected bool LibCancelPending()
        {
            // A zero timeout polls the cancel event without blocking, so RxBuf can check it
            // between reads.
            return m_pCancel.WaitOne(0);
        }

        public override unsafe int TxBuf(byte* data, uint len)
        {
            uint written = 0;
            // Reset first so a not-connected failure reports 0 bytes sent.
            m_txActual = 0;
            if (HandleIsInvalid() == 1)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_NOT_CONNECTED);
                return -1;
            }
            // The write is synchronous (no OVERLAPPED) and only succeeds when the call succeeds
            // and wrote all len bytes; a short write is reported as a transmit timeout with
            // m_txActual holding the partial count.
            if (Module1.WriteFile(new IntPtr(m_hComm), data, len, &written, IntPtr.Zero) == 0 || written != len)
            {
                m_txActual = written;
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_TXTIMEOUT, Module1.GetLastError());
                return -1;
            }
            m_txActual = written;
            return 1;
        }

        /// <summary>Reads until maxlen bytes came or the receive timeout passed; m_rxActual tells how many.</summary>
        public override unsafe int RxBuf(byte* data, uint maxlen)
        {
            uint got = 0;
            m_rxActual = 0;
            if (HandleIsInvalid() == 1)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_NOT_CONNECTED);
                return -1;
            }
            // Timeouts are applied again before each read, so a changed rxFailSafeTimeout takes
            // effect on the next RxBuf.
            Module1.SetCommTimeouts(new IntPtr(m_hComm), rxFailSafeTimeout, txFailSafeTimeout);
            if (Module1.ReadFile(new IntPtr(m_hComm), data, maxlen, &got, IntPtr.Zero) == 0)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_WINDOWS, Module1.GetLastError());
                return -1;
            }
            m_rxActual = got;
            // A read that ends on the timeout is not an error: with maxlen 10 and 4 bytes
            // received, m_rxActual is 4 and the result is 0.
            return got == maxlen ? 1 : 0;
        }
    }

    public partial class CEldeniaComSerial
    {
        private void CommonCtor()
        {
            // Defaults before any setter runs: not created, 9600 baud, port COM1.
            mbIsCreated = 0;
            m_dataRate = 9600;
            SetName("COM1");
        }

        /// <summary>COM n; READER_COMn in the environment may map it to a device path.</summary>
        public void SetComNumber(uint num)
        {
            // For example, 12 gives the name "COM12".
            SetName("COM" + num);
        }

        /// <summary>Opens the port named by SetName/SetComNumber: 1, or 0 with GetError().</summary>
        public unsafe int Create()
        {
            // Close runs first, so calling Create again replaces the port already open.
            Close();
            // Opens for read and write (0xC0000000), with no sharing (0), an existing device only
            // (3) and no overlapped flag, which is why TxBuf and RxBuf block.
            IntPtr h = Module1.CreateFileA(GetName(), 0xC0000000, 0, IntPtr.Zero, 3, 0, IntPtr.Zero);
            if (h == Module1.INVALID_HANDLE_VALUE)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_WINDOWS, Module1.GetLastError());
                return 0;
            }
            m_hComm = h.ToPointer();
            mbIsCreated = 1;
            // Create's result is SetTimeouts', so a port that opened but refused its timeouts
            // returns that failure with mbIsCreated already 1.
            return SetTimeouts();
        }

        private unsafe int SetTimeouts()
        {
            // With no handle yet there is nothing to configure, and that counts as success.
            if (m_hComm == null)
                return 1;
            return Module1.SetCommTimeouts(new IntPtr(m_hComm), rxFailSafeTimeout, txFailSafeTimeout);
        }
    }

    public partial class CEldeniaComWinsock
    {
        /// <summary>
        /// RxBuf waits at most this long per select, so the deadline and a cancel are checked at
        /// least every 100 ms.
        /// </summary>
        private const int RX_SLICE_MS = 100;

        private unsafe void CtorInit()
        {
            // The count is shared by all instances: the first starts Winsock, and
            // CleanUpFailedCtor's decrement lets the last one shut it down.
            mInstanceCount++;
            if (mInstanceCount == 1)
                Startup();
            pEventStart = new CEldeniaEvent(false);
            pEventDtor = new CEldeniaEvent(true);
            pEventDone = new CEldeniaEvent(false);
            // The ping lock is shared and created only once, already set, so the first Ping
            // proceeds without waiting.
            if (smpPingLock == null)
            {
                smpPingLock = new CEldeniaEvent(false);
                smpPingLock.Set();
            }
            refSocket = 0;
            // 0xFFFFFFFF (INADDR_NONE) means no address, so Connect and Ping refuse until
            // SetHostIPAddress succeeds.
            inaddr = 0xFFFFFFFF;
            // Unmanaged sockaddr, freed in CleanUpFailedCtor.
            sockaddrp = (sockaddr_in*)Module1.@new((uint)sizeof(sockaddr_in));
            bPingEnabled = 0;
            bSync = 1;
            // Passed to connect as milliseconds.
            connectTimeout = 10000;
            mConnectState = ConnectionState.NOT_ATTEMPTED;
        }

        /// <summary>Clean-up after a failed constructor.</summary>
        private unsafe void CleanUpFailedCtor()
        {
            if (sockaddrp != null)
            {
                Module1.delete(sockaddrp);
                sockaddrp = null;
            }
            // Undoes CtorInit's increment; when the count reaches 0, Winsock is cleaned up.
            mInstanceCount--;
            if (mInstanceCount == 0)
                Cleanup();
        }

        /// <summary>Resolves the host name or dotted address: 1, or 0 (ELDENIA_ERROR_BAD_IP_ADDR).</summary>
        private unsafe int SetHostIPAddress(string host)
        {
            // The sockaddr is filled even when resolution fails; the 0xFFFFFFFF address left there
            // is what Connect then rejects.
            inaddr = Module1.inet_addr_or_resolve(host);
            sockaddrp->sin_family = (short)Module1.AF_INET;
            sockaddrp->sin_port = Module1.htons(wPort);
            sockaddrp->sin_addr = inaddr;
            if (inaddr == 0xFFFFFFFF)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_BAD_IP_ADDR);
                return 0;
            }
            return 1;
        }

        /// <summary>Connects to the host set by SetHost on the port set by SetPortA: 1, or 0 with GetError().</summary>
        public unsafe int Connect()
        {
            // Calling Connect while connected drops the old connection and opens a new one.
            if (mConnectState == ConnectionState.CONNECTED)
                Disconnect();
            if (inaddr == 0xFFFFFFFF)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_BAD_IP_ADDR);
                return 0;
            }
            if (bPingEnabled != 0)
            {
                // When pinging is enabled, an unanswered host fails with NOT_REACHABLE before any
                // socket is created.
                if (Ping(1) != 1)
                {
                    mConnectState = ConnectionState.NOT_REACHABLE;
                    _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_NOT_CONNECTED);
                    return 0;
                }
                mConnectState = ConnectionState.SUCCESSFULLY_PINGED;
            }
            // The port is written again so a SetPortA call made after SetHost still applies.
            sockaddrp->sin_port = Module1.htons(wPort);
            refSocket = Module1.socket(Module1.AF_INET, Module1.SOCK_STREAM, Module1.IPPROTO_TCP);
            if (!HasSocket())
            {
                refSocket = 0;
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_WINSOCK, Module1.WSAGetLastError());
                return 0;
            }
            if (Module1.connect(refSocket, sockaddrp, sizeof(sockaddr_in), (int)connectTimeout) != 0)
            {
                // The error is read before closesocket, which may change WSAGetLastError.
                int err = Module1.WSAGetLastError();
                Module1.closesocket(refSocket);
                refSocket = 0;
                mConnectState = ConnectionState.NOT_REACHABLE;
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_WINSOCK, err);
                return 0;
            }
            mConnectState = ConnectionState.CONNECTED;
            // A successful connect clears any error left by an earlier attempt.
            ClearError();
            return 1;
        }

        /// <summary>
        /// ICMP echo to the host, up to nTries times: 1 when a matching reply came. Raw sockets
        /// need privileges; without them the system's ping service answers instead.
        /// </summary>
        public unsafe int Ping(int nTries)
        {
            // With no address it returns 0 without taking the lock.
            if (inaddr == 0xFFFFFFFF)
                return 0;
            // Serialises pings across all instances for up to 30 seconds; the finally below
            // releases the lock on every return.
            smpPingLock.WaitOne(30000);
            try
            {
                uint s = Module1.socket(Module1.AF_INET, Module1.SOCK_RAW, Module1.IPPROTO_ICMP);
                // Without a raw socket, the managed Ping tries nTries times for 1000 ms each, and
                // an exception counts as a failed try.
                if (s == Module1.INVALID_SOCKET)
                {
                    System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
                    for (int i = 0; i < nTries; i++)
                    {
                        try
                        {
                            if (ping.Send(new System.Net.IPAddress((long)inaddr), 1000).Status == System.Net.NetworkInformation.IPStatus.Success)
                                return 1;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    return 0;
                }
                try
                {
                    // With a 1000 ms receive timeout, recvfrom returns 0 or less when nothing
                    // arrives, which ends the inner loop.
                    Module1.setsockopt(s, Module1.SOL_SOCKET, Module1.SO_RCVTIMEO, 1000);
                    byte* req = stackalloc byte[40];
                    byte* reply = stackalloc byte[1024];
                    sockaddr_in from;
                    int fromLen = sizeof(sockaddr_in);
                    for (int i = 0; i < nTries; i++)
                    {
                        // The first 8 bytes form the ICMP header and start at zero, checksum field
                        // included; the other 32 bytes are letters used as payload.
                        for (int k = 0; k < 40; k++)
                            req[k] = (byte)(k < 8 ? 0 : 'a' + k % 26);
                        CIMCPHdr* hdr = (CIMCPHdr*)req;
                        // Type 8 is an echo request; the process ID and the try number let
                        // DecodeResponse match the reply.
                        hdr->icmp_type = 8;
                        hdr->icmp_id = (ushort)Module1.GetCurrentProcessId();
                        hdr->icmp_seq = (ushort)i;
                        // The checksum is computed last, over the 40 bytes with its own field
                        // still zero.
                        hdr->icmp_cksum = Checksum((ushort*)req, 40);
                        // A failed send skips to the next try without waiting for a reply.
                        if (Module1.sendto(s, req, 40, 0, sockaddrp, sizeof(sockaddr_in)) == Module1.SOCKET_ERROR)
                            continue;
                        // The raw socket also sees other ICMP traffic (on loopback our own
                        // request first): read on until the echo reply or the second is over.
                        int start = Environment.TickCount;
                        int n;
                        while ((n = Module1.recvfrom(s, reply, 1024, 0, &from, &fromLen)) > 0)
                        {
                            if (DecodeResponse((CIPHdr*)reply, n, &from) == 1)
                                return 1;
                            // The one-second limit is only checked after a non-matching packet; a
                            // silent line ends through the receive timeout instead.
                            if (Environment.TickCount - start > 1000)
                                break;
                        }
                    }
                    return 0;
                }
                finally
                {
                    // The raw socket is closed on every path out, before the outer finally
                    // releases the lock.
                    Module1.closesocket(s);
                }
            }
            finally
            {
                smpPingLock.Set();
            }
        }

        private int LibShutdown()
        {
            if (!HasSocket())
                return 0;
            // Shuts down both directions but leaves the socket open; LibCloseSocket releases it.
            return Module1.shutdown(refSocket, Module1.SD_BOTH) == 0 ? 1 : 0;
        }

        /// <summary>1 when a socket was closed.</summary>
        private int LibCloseSocket()
        {
            if (!HasSocket())
                return 0;
            int rc = Module1.closesocket(refSocket);
            // refSocket and the state are reset even when closesocket fails, and then the result
            // is 0.
            refSocket = 0;
            mConnectState = ConnectionState.NOT_ATTEMPTED;
            return rc == 0 ? 1 : 0;
        }

        public override unsafe int TxBuf(byte* data, uint len)
        {
            m_txActual = 0;
            if (mConnectState != ConnectionState.CONNECTED)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_NOT_CONNECTED);
                return -1;
            }
            // The send timeout is set from txFailSafeTimeout on each call.
            Module1.setsockopt(refSocket, Module1.SOL_SOCKET, Module1.SO_SNDTIMEO, (int)txFailSafeTimeout);
            // send may take only part of the buffer, so the loop resends the rest: with len 100, a
            // send of 60 is followed by one of 40.
            while (m_txActual < len)
            {
                int n = Module1.send(refSocket, data + m_txActual, (int)(len - m_txActual), 0);
                // A result of 0 or less ends the send; m_txActual keeps the bytes already sent.
                if (n <= 0)
                {
                    _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_TXTIMEOUT, Module1.WSAGetLastError());
                    return -1;
                }
                m_txActual += (uint)n;
            }
            return 1;
        }

        /// <summary>
        /// Reads until maxlen bytes came, the receive timeout passed or CancelIo was called;
        /// m_rxActual tells how many. 1 when all came.
        /// </summary>
        public override unsafe int RxBuf(byte* data, uint maxlen)
        {
            m_rxActual = 0;
            if (mConnectState != ConnectionState.CONNECTED)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_NOT_CONNECTED);
                return -1;
            }
            int start = Environment.TickCount;
            while (m_rxActual < maxlen)
            {
                // Time left until the deadline: with rxFailSafeTimeout 500 and 430 ms gone, left
                // is 70 and select waits min(70, 100) = 70 ms.
                int left = (int)rxFailSafeTimeout - (Environment.TickCount - start);
                if (left <= 0 || LibCancelPending())
                    break;
                int ready = Module1.select(refSocket, Math.Min(left, RX_SLICE_MS));
                // A select failure ends the read with the bytes so far.
                if (ready < 0)
                    break;
                // Nothing ready: loop so the deadline and a cancel are checked again.
                if (ready == 0)
                    continue;
                // Reads no more than the space left in the buffer.
                int n = Module1.recv(refSocket, data + m_rxActual, (int)(maxlen - m_rxActual), 0);
                if (n <= 0)
                {
                    // The peer closed the connection.
                    mConnectState = ConnectionState.NOT_REACHABLE;
                    break;
                }
                m_rxActual += (uint)n;
            }
            // 1 only when the buffer is full; a partial read returns 0 with m_rxActual set.
            return m_rxActual == maxlen ? 1 : 0;
        }
    }

    public partial class CEldeniaComModem
    {
        private unsafe void CtorCommon()
        {
            // The first constructor creates the shared registry with maxModemInstances slots, and
            // TAPI starts while the instance count is 0.
            if (m_instanceRegistry == null)
                m_instanceRegistry = new CEldeniaComModem[maxModemInstances];
            if (m_nInstanceCount == 0)
                InitTapi();
            m_pEvReply = new CEldeniaEvent(false);
            m_pEvCall = new CEldeniaEvent(false);
            // Unmanaged line and call handles whose addresses go to TAPI; CleanUpFailedCtor frees
            // them.
            m_phLine = (uint*)Module1.@new(sizeof(uint));
            m_phCall = (uint*)Module1.@new(sizeof(uint));
            m_pCallParams = (linecallparams_tag*)Module1.@new((uint)sizeof(linecallparams_tag));
            // dwTotalSize is set to the structure's size before the structure goes to TAPI.
            m_pCallParams->dwTotalSize = (uint)sizeof(linecallparams_tag);
            m_pCallParams->dwMediaMode = m_dwMediaMode;
            m_dwCallTimeout = dwDefaultCallTimeout;
            m_dwDropTimeout = dwDefaultDropTimeout;
            // uint.MaxValue marks no modem selected; OpenLine fails with NOT_CONFIGURED until one
            // is.
            m_index = uint.MaxValue;
            m_deviceID = uint.MaxValue;
            m_state = STATE.IDLE;
            pfnWaitResultHandler = OnWaitResult;
            m_thisInstanceRegistryIndex = -1;
            // Registering puts this instance in a slot, so TapiThread sets its reply event on each
            // TAPI event.
            SetInstanceRegistryEntry(FindEmptyInstanceRegistryEntry(), this);
        }

        /// <summary>TAPI initialisation: the line application, its modems and the callback thread.</summary>
        private static unsafe void InitTapi()
        {
            uint hApp = 0, num = 0;
            // A default call timeout of 0 means unset, so the defaults are 60, 10 and 10.
            if (dwDefaultCallTimeout == 0)
            {
                dwDefaultCallTimeout = 60;
                dwDefaultDropTimeout = 10;
                dwDefaultReplyTimeout = 10;
            }
            // On success num holds the number of TAPI line devices.
            m_TAPIresult = Module1.lineInitializeEx(&hApp, m_pApplicationName, &num);
            if (m_TAPIresult != 0)
            {
                SetClassError(ELDENIA_ERROR.ELDENIA_ERROR_TAPI);
                return;
            }
            m_hLineApp = hApp;
            dwMaxModems = num;
            m_dwNumModems = 0;
            // At least one slot is allocated, even when there are no devices.
            m_modemID = (uint*)Module1.@new((uint)(sizeof(uint) * (num == 0 ? 1 : num)));
            m_modemName = new string[num];
            // Devices that fail version negotiation or capability lookup are skipped; with devices
            // 0, 1 and 2 and device 1 failing, m_modemID holds {0, 2} and m_dwNumModems is 2.
            for (uint i = 0; i < num; i++)
            {
                uint ver = 0;
                string name;
                if (Module1.lineNegotiateAPIVersion(hApp, i, 0x00010004, REQUIRED_VERSION, &ver) != 0)
                    continue;
                if (Module1.lineGetDevCaps(hApp, i, ver, out name) != 0)
                    continue;
                // Only the version of the last usable device is kept, and OpenLine uses it for any
                // line.
                m_dwAPIver = ver;
                m_modemID[m_dwNumModems] = i;
                m_modemName[m_dwNumModems] = name;
                m_dwNumModems++;
            }
            if (m_dwNumModems == 0)
                SetClassError(ELDENIA_ERROR.ELDENIA_ERROR_NO_MODEMS);
            m_pEvTAPI = new CEldeniaEvent(false);
            m_pTerminateEvent = new CEldeniaEvent(true);
            m_pThread = new Thread(TapiThread);
            m_pThread.IsBackground = true;
            m_pThread.Start();
        }

        /// <summary>The callback thread: wakes on each TAPI event until Shutdown.</summary>
        private static void TapiThread()
        {
            CEldeniaEvent[] events = new CEldeniaEvent[] { m_pEvTAPI, m_pTerminateEvent };
            // Index 0, a TAPI event, wakes the reply event of every registered instance; the
            // terminate event ends the loop.
            while (CEldeniaEvent.WaitAny(events, 2, Timeout.Infinite) == 0)
            {
                for (int i = 0; i < maxModemInstances; i++)
                {
                    CEldeniaComModem m = m_instanceRegistry[i];
                    if (m != null)
                        m.m_pEvReply.Set();
                }
            }
        }

        /// <summary>A canceled or failed call leaves the line open.</summary>
        private void OnWaitResult(ELDENIA_WAIT_RESULT result)
        {
            // Only an unfinished CALLING state goes back to OPEN; a completed wait leaves the
            // state alone.
            if (result != ELDENIA_WAIT_RESULT.ELDENIA_WAIT_COMPLETE && m_state == STATE.CALLING)
                SetState(STATE.OPEN);
        }

        /// <summary>Clean-up after a failed constructor.</summary>
        private unsafe void CleanUpFailedCtor()
        {
            if (m_phLine != null)
            {
                Module1.free(m_phLine);
                m_phLine = null;
            }
            if (m_phCall != null)
            {
                Module1.free(m_phCall);
                m_phCall = null;
            }
            ResetInstanceRegistryEntry(m_thisInstanceRegistryIndex);
        }

        /// <summary>Opens the line of the selected modem: 1, or 0 with GetError().</summary>
        public unsafe int OpenLine()
        {
            // An open line returns 1 without a second lineOpen.
            if (m_state == STATE.OPEN)
                return 1;
            if (m_deviceID == uint.MaxValue)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_NOT_CONFIGURED);
                return 0;
            }
            m_TAPIresult = Module1.lineOpen(m_hLineApp, m_deviceID, m_phLine, m_dwAPIver, m_dwMediaMode);
            if (m_TAPIresult != 0)
            {
                _SetError(GetType().Name, 0, ELDENIA_ERROR.ELDENIA_ERROR_TAPI);
                return 0;
            }
            SetState(STATE.OPEN);
            return 1;
        }

        public unsafe int DropCall()
        {
            // The call handle is cleared and the state returns to OPEN whatever lineDrop returns;
            // only the return value shows a failure.
            m_TAPIresult = Module1.lineDrop(*m_phCall);
            *m_phCall = 0;
            SetState(STATE.OPEN);
            return m_TAPIresult == 0 ? 1 : 0;
        }

        public unsafe int CloseLine()
        {
            if (m_state == STATE.IDLE)
                return 1;
            // Closes from any state but IDLE; the line handle is cleared and the state becomes
            // IDLE even when lineClose fails.
            m_TAPIresult = Module1.lineClose(GetLine());
            *m_phLine = 0;
            SetState(STATE.IDLE);
            return m_TAPIresult == 0 ? 1 : 0;
        }
    }
}
