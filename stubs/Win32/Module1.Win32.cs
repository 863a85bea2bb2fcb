// Stand-in for the native Win32 calls of the reader access part (006): Winsock (ws2_32), kernel32
// (events, handles, serial port files, CancelIo, GetCurrentProcessId) and TAPI (tapi32).
// Managed replacements with the same names, compiled into DalnoVan as a partial of Module1:
// sockets go through a handle table of System.Net.Sockets.Socket, serial ports through
// System.IO.Ports.SerialPort (or the device file, for a pseudo-terminal), events through EventWaitHandle. TAPI has nothing like it here: its
// calls list the modems named in the READER_MODEMS environment variable (names separated by ';')
// and open and close their lines, nothing more (no dialling).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace DalnoVan.RdrAccess
{
    public static unsafe partial class Module1
    {
        public const uint INVALID_SOCKET = uint.MaxValue;
        public const int SOCKET_ERROR = -1;
        public const int AF_INET = 2;
        public const int SOCK_STREAM = 1;
        public const int SOCK_RAW = 3;
        public const int IPPROTO_TCP = 6;
        public const int IPPROTO_ICMP = 1;
        public const int SOL_SOCKET = 0xFFFF;
        public const int SO_SNDTIMEO = 0x1005;
        public const int SO_RCVTIMEO = 0x1006;
        public const int SD_BOTH = 2;
        public const int WSAETIMEDOUT = 10060;
        public const int WSAENOTSOCK = 10038;
        public const int ERROR_FILE_NOT_FOUND = 2;
        public const int ERROR_INVALID_HANDLE = 6;
        public const int SETRTS = 3;
        public const int CLRRTS = 4;

        private static readonly object handleLock = new object();
        private static readonly Dictionary<uint, object> handleTable = new Dictionary<uint, object>();
        private static readonly Dictionary<long, EventWaitHandle> eventTable = new Dictionary<long, EventWaitHandle>();
        private static uint nextHandle = 0x1000;
        [ThreadStatic] private static int lastError;
        private static int writeTimeout = 1000;

        private static uint AddHandle(object o)
        {
            lock (handleLock)
            {
                uint h = nextHandle++;
                handleTable[h] = o;
                return h;
            }
        }

        private static T FindHandle<T>(uint h) where T : class
        {
            lock (handleLock)
            {
                object o;
                return handleTable.TryGetValue(h, out o) ? o as T : null;
            }
        }

        private static object RemoveHandle(uint h)
        {
            lock (handleLock)
            {
                object o;
                if (!handleTable.TryGetValue(h, out o))
                    return null;
                handleTable.Remove(h);
                return o;
            }
        }

        public static int GetLastError()
        {
            return lastError;
        }

        public static int WSAGetLastError()
        {
            return lastError;
        }

        // ---- kernel32 ----

        public static uint GetCurrentProcessId()
        {
            return (uint)Process.GetCurrentProcess().Id;
        }

        /// <summary>A managed event; the value returned is its wait handle.</summary>
        public static IntPtr CreateEventA(IntPtr lpEventAttributes, int bManualReset, int bInitialState, string lpName)
        {
            EventWaitHandle ev = new EventWaitHandle(bInitialState != 0,
                bManualReset != 0 ? EventResetMode.ManualReset : EventResetMode.AutoReset);
            IntPtr h = ev.SafeWaitHandle.DangerousGetHandle();
            lock (handleLock)
                eventTable[h.ToInt64()] = ev;
            return h;
        }

        /// <summary>Closes an event, a serial port, a socket or a line from the tables: 1, or 0 if unknown.</summary>
        public static int CloseHandle(IntPtr hObject)
        {
            EventWaitHandle ev = null;
            lock (handleLock)
            {
                if (eventTable.TryGetValue(hObject.ToInt64(), out ev))
                    eventTable.Remove(hObject.ToInt64());
            }
            if (ev != null)
            {
                ev.Close();
                return 1;
            }
            object o = RemoveHandle((uint)hObject.ToInt64());
            if (o == null)
            {
                lastError = ERROR_INVALID_HANDLE;
                return 0;
            }
            IDisposable d = o as IDisposable;
            if (d != null)
                d.Dispose();
            return 1;
        }

        /// <summary>Ends a pending socket receive by shutting the socket's receive side.</summary>
        public static int CancelIo(uint hFile)
        {
            Socket s = FindHandle<Socket>(hFile);
            // An unknown handle still gives 1, and the receive side stays shut afterwards, where
            // kernel32 CancelIo fails on a bad handle and only cancels the pending operation.
            if (s == null)
                return 1;
            try
            {
                s.Shutdown(SocketShutdown.Receive);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            return 1;
        }

        // ---- Winsock ----

        /// <summary>Always grants the requested version.</summary>
        public static int WSAStartup(ushort wVersionRequested, WSAData* lpWSAData)
        {
            lpWSAData->wVersion = wVersionRequested;
            lpWSAData->wHighVersion = wVersionRequested;
            return 0;
        }

        public static int WSACleanup()
        {
            return 0;
        }

        public static uint socket(int af, int type, int protocol)
        {
            try
            {
                // Ignores af and protocol: a raw type always gives an ICMP socket and any other
                // type a TCP stream, where Winsock creates what the arguments ask for or fails.
                Socket s = type == SOCK_RAW
                    ? new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.Icmp)
                    : new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                return AddHandle(s);
            }
            catch (SocketException e)
            {
                lastError = e.ErrorCode;
                return INVALID_SOCKET;
            }
        }

        /// <summary>Resolves a host name or dotted address to its IPv4 address in network order; 0xFFFFFFFF if none.</summary>
        public static uint inet_addr_or_resolve(string host)
        {
            IPAddress a;
            if (!IPAddress.TryParse(host, out a))
            {
                try
                {
                    foreach (IPAddress x in Dns.GetHostAddresses(host))
                    {
                        if (x.AddressFamily == AddressFamily.InterNetwork)
                        {
                            a = x;
                            break;
                        }
                    }
                }
                catch (SocketException)
                {
                }
            }
            if (a == null || a.AddressFamily != AddressFamily.InterNetwork)
                return 0xFFFFFFFF;
            byte[] b = a.GetAddressBytes();
            return (uint)(b[0] | b[1] << 8 | b[2] << 16 | b[3] << 24);
        }

        public static ushort htons(ushort v)
        {
            return (ushort)((v >> 8) | (v << 8));
        }

        private static IPEndPoint EndPoint(sockaddr_in* name)
        {
            return new IPEndPoint(new IPAddress((long)name->sin_addr), htons(name->sin_port));
        }

        /// <summary>Connects within timeoutMs (0 = the system's own limit): 0, or SOCKET_ERROR.</summary>
        public static int connect(uint s, sockaddr_in* name, int namelen, int timeoutMs)
        {
            Socket sock = FindHandle<Socket>(s);
            if (sock == null)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
            try
            {
                IAsyncResult ar = sock.BeginConnect(EndPoint(name), null, null);
                if (timeoutMs > 0 && !ar.AsyncWaitHandle.WaitOne(timeoutMs))
                {
                    sock.Close();
                    lastError = WSAETIMEDOUT;
                    return SOCKET_ERROR;
                }
                sock.EndConnect(ar);
                sock.NoDelay = true;
                return 0;
            }
            catch (SocketException e)
            {
                lastError = e.ErrorCode;
                return SOCKET_ERROR;
            }
            catch (ObjectDisposedException)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
        }

        public static int setsockopt(uint s, int level, int optname, int value)
        {
            Socket sock = FindHandle<Socket>(s);
            if (sock == null)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
            // Only the two timeouts take effect; any other option is dropped yet returns 0, where
            // Winsock applies it or reports an error.
            if (level == SOL_SOCKET && optname == SO_RCVTIMEO)
                sock.ReceiveTimeout = value;
            else if (level == SOL_SOCKET && optname == SO_SNDTIMEO)
                sock.SendTimeout = value;
            return 0;
        }

        public static int send(uint s, byte* buf, int len, int flags)
        {
            Socket sock = FindHandle<Socket>(s);
            if (sock == null)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
            byte[] data = new byte[len];
            for (int i = 0; i < len; i++)
                data[i] = buf[i];
            try
            {
                return sock.Send(data, 0, len, SocketFlags.None);
            }
            catch (SocketException e)
            {
                lastError = e.ErrorCode;
                return SOCKET_ERROR;
            }
            catch (ObjectDisposedException)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
        }

        /// <summary>Bytes received, 0 when the peer closed, SOCKET_ERROR on error or timeout (WSAETIMEDOUT).</summary>
        public static int recv(uint s, byte* buf, int len, int flags)
        {
            Socket sock = FindHandle<Socket>(s);
            if (sock == null)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
            byte[] data = new byte[len];
            try
            {
                // flags is ignored here, so MSG_PEEK still takes the data off the socket, unlike
                // Winsock.
                int n = sock.Receive(data, 0, len, SocketFlags.None);
                for (int i = 0; i < n; i++)
                    buf[i] = data[i];
                return n;
            }
            catch (SocketException e)
            {
                lastError = e.SocketErrorCode == SocketError.TimedOut ? WSAETIMEDOUT : e.ErrorCode;
                return SOCKET_ERROR;
            }
            catch (ObjectDisposedException)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
        }

        /// <summary>Sends an echo datagram (raw socket) to the address.</summary>
        public static int sendto(uint s, byte* buf, int len, int flags, sockaddr_in* to, int tolen)
        {
            Socket sock = FindHandle<Socket>(s);
            if (sock == null)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
            byte[] data = new byte[len];
            for (int i = 0; i < len; i++)
                data[i] = buf[i];
            try
            {
                return sock.SendTo(data, 0, len, SocketFlags.None, EndPoint(to));
            }
            catch (SocketException e)
            {
                lastError = e.ErrorCode;
                return SOCKET_ERROR;
            }
        }

        public static int recvfrom(uint s, byte* buf, int len, int flags, sockaddr_in* from, int* fromlen)
        {
            Socket sock = FindHandle<Socket>(s);
            if (sock == null)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
            byte[] data = new byte[len];
            EndPoint ep = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                int n = sock.ReceiveFrom(data, 0, len, SocketFlags.None, ref ep);
                for (int i = 0; i < n; i++)
                    buf[i] = data[i];
                byte[] a = ((IPEndPoint)ep).Address.GetAddressBytes();
                // Only family and address are filled in; sin_port and *fromlen stay as the caller
                // left them, where Winsock sets both.
                from->sin_family = AF_INET;
                from->sin_addr = (uint)(a[0] | a[1] << 8 | a[2] << 16 | a[3] << 24);
                return n;
            }
            catch (SocketException e)
            {
                lastError = e.SocketErrorCode == SocketError.TimedOut ? WSAETIMEDOUT : e.ErrorCode;
                return SOCKET_ERROR;
            }
        }

        /// <summary>Waits until the socket is readable: 1, 0 on timeout, SOCKET_ERROR.</summary>
        public static int select(uint s, int timeoutMs)
        {
            Socket sock = FindHandle<Socket>(s);
            if (sock == null)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
            try
            {
                return sock.Poll(timeoutMs * 1000, SelectMode.SelectRead) ? 1 : 0;
            }
            catch (SocketException e)
            {
                lastError = e.ErrorCode;
                return SOCKET_ERROR;
            }
            catch (ObjectDisposedException)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
        }

        public static int shutdown(uint s, int how)
        {
            Socket sock = FindHandle<Socket>(s);
            if (sock == null)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
            try
            {
                // how is ignored and both directions always close, unlike Winsock's shutdown.
                sock.Shutdown(SocketShutdown.Both);
                return 0;
            }
            catch (SocketException e)
            {
                lastError = e.ErrorCode;
                return SOCKET_ERROR;
            }
            catch (ObjectDisposedException)
            {
                return 0;
            }
        }

        public static int closesocket(uint s)
        {
            Socket sock = RemoveHandle(s) as Socket;
            if (sock == null)
            {
                lastError = WSAENOTSOCK;
                return SOCKET_ERROR;
            }
            sock.Close();
            return 0;
        }

        // ---- serial port files ----

        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// Opens a serial port by name. "COMn" is looked up in the READER_COMn environment
        /// variable first (a device path such as a pseudo-terminal), else used as it is.
        /// </summary>
        public static IntPtr CreateFileA(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes,
            uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile)
        {
            // Access, share mode, creation disposition and flags are ignored; the name is always
            // opened as a serial port or device file for both reading and writing.
            string path = lpFileName;
            if (path != null && path.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
            {
                string mapped = Environment.GetEnvironmentVariable("READER_" + path.ToUpperInvariant());
                if (!string.IsNullOrEmpty(mapped))
                    path = mapped;
            }
            if (path == null || !System.IO.File.Exists(path))
            {
                lastError = ERROR_FILE_NOT_FOUND;
                return INVALID_HANDLE_VALUE;
            }
            try
            {
                SerialPort port = new SerialPort(path);
                port.ReadTimeout = 1000;
                port.WriteTimeout = 1000;
                port.Open();
                return new IntPtr(AddHandle(new SerialLink(port)));
            }
            catch (Exception)
            {
            }
            try
            {
                // A pseudo-terminal refuses the modem-line calls SerialPort makes when it opens,
                // so it is used as a plain device file.
                return new IntPtr(AddHandle(new SerialLink(path)));
            }
            catch (Exception)
            {
                lastError = ERROR_FILE_NOT_FOUND;
                return INVALID_HANDLE_VALUE;
            }
        }

        /// <summary>A serial port, or a device file (such as a pseudo-terminal) read by a thread of its own.</summary>
        private sealed class SerialLink : IDisposable
        {
            private readonly SerialPort port;
            private readonly System.IO.FileStream file;
            private readonly System.IO.FileStream output;
            private readonly Queue<byte> input = new Queue<byte>();
            private bool closed;
            public int ReadTimeout = 1000;

            public SerialLink(SerialPort p)
            {
                port = p;
            }

            public SerialLink(string path)
            {
                // One stream for each direction: a FileStream's one buffer would hand bytes being
                // written to the reading thread as if they had come in.
                file = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite, 1);
                output = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite, 1);
                Thread t = new Thread(ReadLoop);
                t.IsBackground = true;
                t.Start();
            }

            private void ReadLoop()
            {
                byte[] b = new byte[256];
                try
                {
                    int n;
                    while ((n = file.Read(b, 0, b.Length)) > 0)
                    {
                        lock (input)
                        {
                            for (int i = 0; i < n; i++)
                                input.Enqueue(b[i]);
                            Monitor.PulseAll(input);
                        }
                    }
                }
                catch (Exception)
                {
                }
                lock (input)
                {
                    closed = true;
                    Monitor.PulseAll(input);
                }
            }

            /// <summary>Up to count bytes: waits ReadTimeout ms for the first, then takes what is there.</summary>
            public int Read(byte[] buf, int offset, int count)
            {
                if (port != null)
                {
                    port.ReadTimeout = ReadTimeout <= 0 ? SerialPort.InfiniteTimeout : ReadTimeout;
                    try
                    {
                        return port.Read(buf, offset, count);
                    }
                    catch (TimeoutException)
                    {
                        return 0;
                    }
                }
                lock (input)
                {
                    int deadline = Environment.TickCount + ReadTimeout;
                    while (input.Count == 0 && !closed)
                    {
                        int left = deadline - Environment.TickCount;
                        if (ReadTimeout > 0 && left <= 0)
                            return 0;
                        Monitor.Wait(input, ReadTimeout > 0 ? left : Timeout.Infinite);
                    }
                    int n = 0;
                    while (n < count && input.Count > 0)
                        buf[offset + n++] = input.Dequeue();
                    return n;
                }
            }

            public void Write(byte[] buf, int offset, int count, int timeout)
            {
                if (port != null)
                {
                    port.WriteTimeout = timeout <= 0 ? SerialPort.InfiniteTimeout : timeout;
                    port.Write(buf, offset, count);
                    return;
                }
                output.Write(buf, offset, count);
                output.Flush();
            }

            public bool RtsEnable
            {
                set
                {
                    if (port != null)
                        port.RtsEnable = value;
                }
            }

            public void Dispose()
            {
                if (port != null)
                    port.Close();
                else
                {
                    output.Dispose();
                    file.Dispose();
                }
            }
        }

        /// <summary>Reads up to nNumberOfBytesToRead within the read timeout: 1 with *lpNumberOfBytesRead set.</summary>
        public static int ReadFile(IntPtr hFile, byte* lpBuffer, uint nNumberOfBytesToRead, uint* lpNumberOfBytesRead, IntPtr lpOverlapped)
        {
            *lpNumberOfBytesRead = 0;
            SerialLink port = FindHandle<SerialLink>((uint)hFile.ToInt64());
            if (port == null)
            {
                lastError = ERROR_INVALID_HANDLE;
                return 0;
            }
            byte[] data = new byte[nNumberOfBytesToRead];
            int got = 0;
            try
            {
                while (got < data.Length)
                {
                    int n = port.Read(data, got, data.Length - got);
                    if (n <= 0)
                        break;
                    got += n;
                }
            }
            catch (Exception)
            {
                lastError = ERROR_INVALID_HANDLE;
                return 0;
            }
            for (int i = 0; i < got; i++)
                lpBuffer[i] = data[i];
            *lpNumberOfBytesRead = (uint)got;
            return 1;
        }

        public static int WriteFile(IntPtr hFile, byte* lpBuffer, uint nNumberOfBytesToWrite, uint* lpNumberOfBytesWritten, IntPtr lpOverlapped)
        {
            *lpNumberOfBytesWritten = 0;
            SerialLink port = FindHandle<SerialLink>((uint)hFile.ToInt64());
            if (port == null)
            {
                lastError = ERROR_INVALID_HANDLE;
                return 0;
            }
            byte[] data = new byte[nNumberOfBytesToWrite];
            for (int i = 0; i < data.Length; i++)
                data[i] = lpBuffer[i];
            try
            {
                port.Write(data, 0, data.Length, writeTimeout);
            }
            catch (Exception)
            {
                lastError = ERROR_INVALID_HANDLE;
                return 0;
            }
            *lpNumberOfBytesWritten = nNumberOfBytesToWrite;
            return 1;
        }

        /// <summary>Read timeout (total constant) and write timeout in milliseconds.</summary>
        public static int SetCommTimeouts(IntPtr hFile, uint readTotalTimeoutConstant, uint writeTotalTimeoutConstant)
        {
            SerialLink port = FindHandle<SerialLink>((uint)hFile.ToInt64());
            if (port == null)
            {
                lastError = ERROR_INVALID_HANDLE;
                return 0;
            }
            port.ReadTimeout = (int)readTotalTimeoutConstant;
            // The write timeout is one static value shared by every open port and device file,
            // whereas Win32 keeps timeouts per handle.
            writeTimeout = (int)writeTotalTimeoutConstant;
            return 1;
        }

        public static int EscapeCommFunction(IntPtr hFile, int dwFunc)
        {
            SerialLink port = FindHandle<SerialLink>((uint)hFile.ToInt64());
            if (port == null)
            {
                lastError = ERROR_INVALID_HANDLE;
                return 0;
            }
            // Other functions such as SETDTR return 1 and do nothing, and RTS has no effect on a
            // device file, where kernel32 acts on the line.
            if (dwFunc == SETRTS)
                port.RtsEnable = true;
            else if (dwFunc == CLRRTS)
                port.RtsEnable = false;
            return 1;
        }

        // ---- TAPI stand-in ----

        public const uint LINEERR_INVALAPPHANDLE = 0x80000015;
        public const uint LINEERR_BADDEVICEID = 0x80000002;
        public const uint LINEERR_INVALLINEHANDLE = 0x8000002B;

        private sealed class LineApp
        {
            public string[] modems;
        }

        private sealed class Line
        {
        }

        /// <summary>The modems named in READER_MODEMS (separated by ';').</summary>
        private static string[] TapiModemNames()
        {
            string s = Environment.GetEnvironmentVariable("READER_MODEMS");
            if (string.IsNullOrEmpty(s))
                return new string[0];
            return s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static uint lineInitializeEx(uint* lphLineApp, string lpszFriendlyAppName, uint* lpdwNumDevs)
        {
            LineApp app = new LineApp();
            app.modems = TapiModemNames();
            *lphLineApp = AddHandle(app);
            *lpdwNumDevs = (uint)app.modems.Length;
            return 0;
        }

        /// <summary>
        /// The low bound is never checked and the high version is always granted, where TAPI
        /// negotiates within both bounds.
        /// </summary>
        public static uint lineNegotiateAPIVersion(uint hLineApp, uint dwDeviceID, uint dwAPILowVersion, uint dwAPIHighVersion, uint* lpdwAPIVersion)
        {
            LineApp app = FindHandle<LineApp>(hLineApp);
            if (app == null)
                return LINEERR_INVALAPPHANDLE;
            if (dwDeviceID >= app.modems.Length)
                return LINEERR_BADDEVICEID;
            *lpdwAPIVersion = dwAPIHighVersion;
            return 0;
        }

        /// <summary>The device's line name (the modem name).</summary>
        public static uint lineGetDevCaps(uint hLineApp, uint dwDeviceID, uint dwAPIVersion, out string lineName)
        {
            lineName = null;
            LineApp app = FindHandle<LineApp>(hLineApp);
            if (app == null)
                return LINEERR_INVALAPPHANDLE;
            if (dwDeviceID >= app.modems.Length)
                return LINEERR_BADDEVICEID;
            lineName = app.modems[dwDeviceID];
            return 0;
        }

        public static uint lineOpen(uint hLineApp, uint dwDeviceID, uint* lphLine, uint dwAPIVersion, uint dwMediaModes)
        {
            LineApp app = FindHandle<LineApp>(hLineApp);
            if (app == null)
                return LINEERR_INVALAPPHANDLE;
            if (dwDeviceID >= app.modems.Length)
                return LINEERR_BADDEVICEID;
            *lphLine = AddHandle(new Line());
            return 0;
        }

        public static uint lineClose(uint hLine)
        {
            return RemoveHandle(hLine) is Line ? 0 : LINEERR_INVALLINEHANDLE;
        }

        /// <summary>No call is ever placed here, so there is none to drop.</summary>
        public static uint lineDrop(uint hCall)
        {
            return 0;
        }

        public static uint lineShutdown(uint hLineApp)
        {
            return RemoveHandle(hLineApp) is LineApp ? 0 : LINEERR_INVALAPPHANDLE;
        }
    }
}
