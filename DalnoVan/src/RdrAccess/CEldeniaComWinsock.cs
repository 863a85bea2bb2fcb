using System;
using System.Threading;
using DalnoVan.RdrAccess;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess
{
   /// <summary>
   ///	CEldeniaComWinsock.h / .cpp
   ///
   ///	This module implements Connection+IO Port operations using Winsock.
   /// </summary>
   /// <seealso cref="DalnoVan.RdrAccess.Connection"/>
   /// <seealso cref="DalnoVan.RdrAccess.Port"/>
   /// <seealso cref="DalnoVan.RdrAccess.CEldeniaComHandle"/>
   public partial class CEldeniaComWinsock : CEldeniaComHandle
	{

		#region Memder Variables
	  /// <summary> Instance Count of this Component.</summary>
	  static int mInstanceCount = 0;
	  private uint refSocket;
	  private uint inaddr;
	  private unsafe sockaddr_in * sockaddrp;

	   /// <summary>  whether to attempt a ping before connecting  </summary>
	  private int bPingEnabled;
	   /// <summary>  whether to use blocking Send(), Recv()  </summary>
	  private int bSync;
	  private CEldeniaEvent pEventStart;
	  private CEldeniaEvent pEventDtor;
	  private CEldeniaEvent pEventDone;
	   /// <summary>  the IP address or resolvable domain name of this reader.  </summary>
	  private string mpHost;
	   /// <summary>  the port number this reader uses for incoming connections  </summary>
	  private static ushort wPort = 3001;
	  private Thread pThread;
	  private uint connectTimeout;
	  private static unsafe WSAData * wsaData;
	  private static ELDENIA_ERROR staticError;
	  private static CEldeniaEvent smpPingLock;
	  private ConnectionState mConnectState;
	  #endregion

	  #region Memder Functions
	  public CEldeniaComWinsock() : base(ConnectionType.TCP)
		{
		  bool ctorOk = false;
		  try
		  {
			  CtorInit();
			  ctorOk = true;
		  }
		  finally
		  {
			  // If CtorInit threw, CleanUpFailedCtor runs to release whatever it had already acquired.
			  if(false == ctorOk)
			  {
				CleanUpFailedCtor();
			  }
		  }
		}
      
		/// <summary>
		/// Releases all resources used by this CEldeniaComWinsock object.
		/// </summary>
		public override unsafe void Dispose()
		{
		  // The socket is closed first, and the destructor event is set before the events are
		  // disposed, so waiting threads wake on a live event.
		  Disconnect();
		  // threads might be suspended, so need to get them out and will hose the system if they call back later.
		  pEventDtor.Set();
		  // Winsock is cleaned up and the shared ping lock disposed only when the last instance
		  // goes away.
		  mInstanceCount--;
		  if(mInstanceCount == 0)
		  {
			  Cleanup();
			  if(smpPingLock != null)
			  {
				  smpPingLock.Dispose();
			  }
		  }
		  sockaddrp = null;
		  pEventStart.Dispose();
		  pEventDtor.Dispose();
		  pEventDone.Dispose();
		  // tell Connection to destroy itself next
		  base.Dispose();
		  GC.SuppressFinalize(this);
		}
			

		public void SetHost(string spHost)
		{
			// mpHost is replaced before resolution, so GetHost returns the new name even if
			// resolution fails.
			string _host = string.Copy(spHost);
			mpHost = _host;
			SetHostIPAddress(_host);
		}

		public int Connect(string host)
		{
			SetHost(host);
			return Connect();
		}

		public int Disconnect()
		{
			// Returns 1 when closing the socket reports nonzero, otherwise 0; the shutdown result
			// is not checked.
			int _res = 0;
			// call winsock.ShutdownSocket()
			LibShutdown();
			// close the socket
			if(LibCloseSocket() != 0)
			{
				_res = 1;
			}
			return _res;
		}

		public int ResetSocket()
		{
			int _res = 0;
			// A socket that is not connected is left alone and 0 is returned.
			if(mConnectState == ConnectionState.CONNECTED)
			{
				if(Disconnect() != 0)
				{
					_res = 1;
				}
			}
			return _res;
		}

		/// <summary>
		/// Setting the connect timeout to zero will block in the calls to Connect() until the OS times out at some
		/// time determined by some settings in your Windows Sockets setup.
		/// https://technet.microsoft.com/en-us/library/cc940094.aspx
		/// </summary>
		/// <param name="to"> -- the desired timeout </param>
		public int LibSetConnectTimeout(uint to)
		{
			connectTimeout = to;
			return 1;
		}

		/// <summary>
		/// Set a timeout such that from the time a RDR gets a read request, it will stop waiting for the asynchronous OS to send
		/// data it might already have in its buffer. It will return 0 on the first loop after the timeout regardless of what is in the input buffer.
		/// This is called the fail-safe timeout
		/// </summary>
		public override int SetRxTimeout(uint rxto)
		{
			// Both timeouts are set to the same value, so the first read loop only completes if
			// data is already buffered.
			rxFailSafeTimeout = rxto; // store it in the member variable named "rxFailSafeTimeout"
			// also set the base value to the same so it the first while loop will complete, if and only if data is in the read buffer already.
			m_rxTimeout = rxto;
			return 1;
		}

		#region accessors
		public ushort GetPort()
		{
			return wPort;
		}

		/// <summary>
		/// wPort is static, so changing it changes the port for every instance.
		/// </summary>
		public void SetPortA(ushort swPort)
		{
			wPort = swPort;
		}

		public string GetHost()
		{
			return mpHost;
		}

		// these two functions are unique to Winsock and are used to tell the restorers to attempt or not
		// to attempt a ping before connecting. 
		public int Ping()
		{
			if(1 == Ping(1))
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// // these two functions are unique to Winsock and are used to tell the restorers to attempt or not
		/// to attempt a ping before connecting. 
		/// </summary>
		public void EnablePing()
		{
			bPingEnabled = 1;
		}
			
		/// <summary>
		/// // these two functions are unique to Winsock and are used to tell the restorers to attempt or not
		/// to attempt a ping before connectingI. 
		/// </summary>
		public void DisablePing()
		{
			bPingEnabled = 0;
		}

		/// <summary>
		/// returns 1 if the socket is open from machine-me to reader-uri
		/// </summary>
		public override int IsConnected()
		{
			if(ConnectionState.CONNECTED == mConnectState)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}

		public ConnectionState GetConnectionState()
		{
			return mConnectState;
		}
		#endregion
		#region protected static wrappers
		private unsafe ushort GetVersion()
		{
			// Reads the first word of the WSAData block, which holds the negotiated Winsock
			// version.
			return *((ushort * ) wsaData);
		}

		private unsafe WSAData * GetWsaData()
		{
			return wsaData;
		}

		private uint GetSocket()
		{
			return refSocket;
		}

		[return : MarshalAs(UnmanagedType.U1)]
		private bool HasSocket()
		{
			uint _Socket;
			int _res;
			_Socket = refSocket;
			// Zero and all bits set both mean there is no socket.
			if((0 != _Socket) && (uint.MaxValue != _Socket))// uint.MaxValue = (DWORD) INVALID_HANDLE_VALUE
			{
				_res = 1;
			}
			else
			{
				_res = 0;
			}
			return _res != 0;
		}

		private unsafe int FailSafeTimeout(int value)
		{
			return Module1.CancelIo(refSocket);
		}
		#endregion
		#region private static members
		private unsafe int Startup()
		{
		  int returnValue = 0;
		  // Sized to the WSAData block WSAStartup fills.
		  wsaData = (WSAData *)Module1.@new((uint)sizeof(WSAData));
		  
          
		  // Requests Winsock 2.2 (514 is 0x0202) and accepts only if both the low byte and the
		  // high byte of the returned version are 2; otherwise startup is undone and the shared
		  // error is set.
		  if(0 == (Module1.WSAStartup(514,wsaData)) // version 2.2
		   && (byte)(* (ushort *)wsaData) == 2
		   && 2== *((byte *)wsaData + 1))
		  {
		    returnValue = 1;
		  }
		  else
		  {
			Module1.WSACleanup();
			Module1.delete(wsaData);
			wsaData = null;
		   SetStaticError(ELDENIA_ERROR.ELDENIA_ERROR_WINSOCK);
		  }
		  return returnValue;
		}

		private unsafe int Cleanup()
		{
		  int result = 0;
		  if(0 == (Module1.WSACleanup()))
		  {
		    result = 1;
		  }
		  else
		  {
		   SetStaticError(ELDENIA_ERROR.ELDENIA_ERROR_WINSOCK);
		  }
		  // The WSAData block is freed even when WSACleanup reports an error.
		  if(wsaData != null)
		  {
			Module1.delete(wsaData);
			wsaData = null;
		  }
		  return result;
		}

		private int SetStaticError(ELDENIA_ERROR error)
		{
		  staticError = error;
		  return 0;
		}

		// need this so CEldeniaComSerialDtor can call it
		private ELDENIA_ERROR GetStaticError()
		{
		  return staticError;
		}

		/* Internet checksum */
		private unsafe ushort Checksum(ushort * buffer, int size)
		{
		  uint cksum;
			cksum = 0;
		  uint delta, loops, hi;
		  hi = 0;
		  cksum = 0;
		  delta = 0;
		  /* Main summing loop */
		  if(size /2 >= 2)
		  {
		  // Sums 16-bit words two at a time into two 32-bit accumulators. For size 10 this gives
		  // loops = 2, covers 8 bytes, and leaves size 2 for the single-word step.
		  loops = (uint)( ( ( size - 4) >> 2) + 1);
		  // Magic!!!
		  size = ( (int)loops * -4) + size;
		  do
		  {
		    cksum = *buffer + cksum;
		    hi = *(buffer+1) + hi;
		    buffer += 2;
		    loops--;
		  } while( loops > 0);
		  }
		  /* Add left-over byte, if any */
		  if (size > 1)
		  {
		   delta = *buffer;
		   buffer += 1;
		   size -= 2;
		  }
		  /* Fold 32-bit sum to 16 bits */
		  cksum = hi + cksum + delta;
		  /* add odd byte */
		  if(size != 0)
			  cksum = *((byte *)buffer) + cksum;
	
		  // Folds the carries back into 16 bits twice, then returns the one's complement, as in
		  // the Internet checksum.
		  cksum = (cksum >> 16) + (cksum & 0xffff);
		  return (ushort)~(( cksum >> 16) + cksum);

		}

		private unsafe int DecodeResponse(CIPHdr * pIPData,int nBytes,sockaddr_in * pFromAddr)
		{
		  int n;
          CIMCPHdr* pReply;
		  // The low nibble of the first IP byte is the header length in 32-bit words, so shifting
		  // left by 2 gives bytes. For example 5 gives a 20-byte offset to the ICMP header.
		  n = ( *(int*)pIPData & 0xf ) << 2;
		  pReply = (CIMCPHdr*)((byte *)pIPData + n);
		  // At least 8 ICMP header bytes must follow the IP header.
		  if(nBytes < n + 8)
		  {
		    return 0;
		  }
		  // Only an echo reply (type 0) carrying this process's ID and coming from the target
		  // address counts as a match.
		  if(pReply->icmp_type != 0)
		  {
		    return 0;
		  }
		  if(pReply->icmp_id != (ushort)Module1.GetCurrentProcessId())
		  {
		    return 0;
		  }
		  int result;
		  if(*(int *)((byte *)pFromAddr + 4) == (int)inaddr)
		  {
			  result = 1;
		  }
		  else
		  {
			  result = 0;
		  }
		  return result;

		}
		#endregion
		#endregion		
	}
}
