using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess
{
   /// <summary>
   ///  This class provides a serial port over the TAPI api supported by many modems.
   /// </summary>
   /// <seealso cref="DalnoVan.RdrAccess.CEldeniaComSerial"/>
	public partial class CEldeniaComModem : CEldeniaComSerial
	{
		#region States
		/// <summary>
		/// Connection states of one modem instance; Dispose checks CONNECTED and OPEN to decide
		/// whether a call must be dropped or the line closed first.
		/// </summary>
		public enum STATE
		{
			IDLE,
			OPEN,
			CALLING,
			CONNECTED,
			DISCONNECTED,
			DROPPING
		}
		#endregion
		#region Constants
		/// <summary>
		/// TAPI version value passed on line negotiation; the high word is the major version and
		/// the low word the minor.
		/// </summary>
		private const uint REQUIRED_VERSION = 0x00020000;

		// We will only enable this media mode
		private const uint m_dwMediaMode = 0x00000010 /* LINEMEDIAMODE_DATAMODEM */;
		#endregion
		#region Member Variables

		/// <summary>
		/// These static defaults are shared by every modem instance, unlike the per-instance
		/// timeouts below.
		/// </summary>
		private static uint dwDefaultCallTimeout;
		private static uint dwDefaultDropTimeout;
		private static uint dwDefaultReplyTimeout;

		private static string m_pApplicationName;
		// our application's moniker for TAPI

		// we need to create a separate thread to monitor events from TAPI
		private static Thread m_pThread;
		private static CEldeniaEvent m_pEvTAPI;
		private static CEldeniaEvent m_pTerminateEvent;

		/// <summary>
		/// Written from the TAPI callback and read by GetTAPIResult and _SetError, so it reflects
		/// the most recent reply for any instance, not just this one.
		/// </summary>
		private static uint m_TAPIresult; // global from callback

		private static uint m_hLineApp; // handle used by TAPI and our LONG callback
		private static uint m_dwAPIver; // selected API version

		private static uint dwMaxModems;	// capacity of the modemID array
		private static uint m_dwNumModems; // number of modems found by interrogating TAPI
		private unsafe static uint* m_modemID; // array of Modem device IDs

		// we want to use the modemID's as indices but some of the slots may be empty,
		// so we need to keep track of the number of modems discovered by TAPI, so we
		// can make sure the indices stay in range.
		private static string[] m_modemName;

		#region Static Instance Registry
		/// <summary>
		/// Fixed size of the instance registry; a 101st live instance gets no slot.
		/// </summary>
		private const int maxModemInstances = 100;
		private static int m_instanceRegistryNextIndex;
		private static CEldeniaComModem[] m_instanceRegistry;
		/// <summary>
		/// Counts live registered instances; the application name is only taken while this is zero,
		/// and Shutdown runs when Dispose brings it back to zero.
		/// </summary>
		private static int m_nInstanceCount;
		#endregion

		private int m_thisInstanceRegistryIndex;

		// this index will be between 0 and (m_dwNumModems -1)
		private uint m_index;

		// this ID is what TAPI needs to when we attempt to open a modem.
		// the index and ID are kept the same for now, but in case we make
		// available more than TAPI can deliver (like Bluetooth), we can scan
		// m_modemIDtable for an unused slot and store the result as our index.
		// TAPI must always use the m_modemIDtable[index].
		private uint m_deviceID;

		private STATE m_state;

		private unsafe uint * m_phLine; // pointer to pointer to line object
		
		private unsafe uint * m_phCall; // pointer to pointer to call Handle

		// provides appropriate line edge to close when the TAPI thread calls back.
		private WaitResultHandler pfnWaitResultHandler;

		// this CEldeniaEvent is how the TAPI callback synchronizes wth our call objects
		private CEldeniaEvent m_pEvReply; 

		// this CEldeniaEvent is how the TAPI callback synchronizes wth our call objects
		private CEldeniaEvent m_pEvCall;

		// Call attempt will fail after this period (in seconds).
		private uint m_dwCallTimeout; 

		// After voluntarily hanging up, wait at most this period (in seconds)
		private uint m_dwDropTimeout; 

		// Parameter block for TAPI API.
		private unsafe linecallparams_tag * m_pCallParams;

		private static ELDENIA_ERROR m_classError;
		#endregion
		#region Member Functions
		public CEldeniaComModem(string psApplicationName)
		{
			bool ctorOk = false;
			try
			{
				// Only the first instance sets the shared application name; later constructors
				// ignore their argument.
				if(m_nInstanceCount == 0) 
				{
					m_pApplicationName = psApplicationName;
				}
				CtorCommon();
				ctorOk = true;

			}
			finally
			{
				// If construction threw partway, CleanUpFailedCtor runs so partially acquired resources are
				// released before the exception propagates.
				if(!ctorOk)
				{
					CleanUpFailedCtor();
				}
			}
		}

		/// <summary>
		/// Releases all resources used by this CEldeniaComModem object.
		/// </summary>
		public override unsafe void Dispose()
		{
			// A connected call is dropped before the line is closed, and both happen before the
			// events they may signal are disposed below.
			if(m_state == STATE.CONNECTED)
			{
				// if call didn't drop, resolve async call
				DropCall();
			}
			if(m_state == STATE.OPEN)
			{
				// if line didn't close, resolve line
				CloseLine();
			}
			m_pEvReply.Dispose();
			m_pEvCall.Dispose();
			// Called even when the pointer was never allocated, so delete must accept the value
			// left by a failed or partial construction.
			Module1.delete(m_pCallParams); // Always delete regardless of size of array
			m_pCallParams = null;

			uint* t;
			t = m_phCall;
			if(t != null)
			{
				Module1.free(t);
				m_phCall = null;
			}
			t = m_phLine;
			if(t != null)
			{
				Module1.free(t);
				m_phLine = null;
			}
			// remove this instance from the registry
			ResetInstanceRegistryEntry(m_thisInstanceRegistryIndex);
			// tell Port to destroy itself next
			base.Dispose();
			// quit if we were the last one.
			if(m_nInstanceCount == 0)
			{
				// The last instance to go also tears down the shared TAPI state.
				Shutdown();
			}
			GC.SuppressFinalize(this);
		}

		/// <summary> returns the TAPI results</summary>
		public static uint GetTAPIResult()
		{
			  return m_TAPIresult;
		}

		public CEldeniaComModem.STATE GetConnectionState()
		{
			  return m_state;
		}	

		// overriding base Siodd::IsConnected to provide a Modem-specific check first.
		public override int IsConnected()
		{
			  if (m_state == STATE.CONNECTED)
				  return 1;
			  else
				  return 0;
		}
		#region modemInfo
		public uint GetNumModems()
		{
			  return m_dwNumModems;
		}

		public string GetModemName(uint modemIndex)
		{
			  if(modemIndex < m_dwNumModems)
			  {
				  return m_modemName[modemIndex];
			  }
			  return null;
		}
		#endregion

		#region modemSelection
		/// <summary>
		/// Returns 1 on success and 0 for an index at or beyond the discovered modem count;
		/// reselecting the current index leaves the device ID and name untouched.
		/// </summary>
		public unsafe int Select(uint modemIndex)
		{
			if(modemIndex >= m_dwNumModems)
			{
			   return 0;
			}
			// we only care if a modem has been selected the first time or it is a different modem than was already selected.
			if(m_index != modemIndex)
			{
			   m_index = modemIndex;
			   m_deviceID = m_modemID[modemIndex];
			   SetName(m_modemName[modemIndex]);
			}
			return 1;
		}

		/// <summary>
		/// Returns 0 for a null name, when no modems were detected, or when no name matches; the
		/// first exact match is selected by index.
		/// </summary>
		public unsafe int Select(string modemName)
		{
			uint i;
			sbyte* p;
			sbyte* q;
			
			if(modemName == null)
			{
				return 0;
			}
			if(0 < m_dwNumModems)
			{
				// Both names are copied to unmanaged ANSI buffers each pass and freed on every
				// exit path, including the early match return.
				i = 0; // must have at least one modem detected for comparison to work
				do
				{
					IntPtr ip = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(m_modemName[i]);
					p = (sbyte *)ip.ToPointer();
					IntPtr ip2 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(modemName);
					q = (sbyte *)ip2.ToPointer();
					sbyte v1 = *p;
					sbyte v2 = *q;
					// Hand-expanded strcmp: diff is the distance between the two buffers, so diff
					// + q reads the stored name at the same offset as q reads the requested name,
					// and a terminating zero while equal means a full match.
					if( v1 >= v2 ) /* strcmp > */
					{
						int diff = (int)(p - q);
						while( v1 <= v2 ) /* strcmp < */
						{
							if( v1 == 0)  /* strcmp == */
							{
								System.Runtime.InteropServices.Marshal.FreeHGlobal(ip);
								System.Runtime.InteropServices.Marshal.FreeHGlobal(ip2);
								return Select(i);
							}
							q = q + 1;
							v1 = *(diff + q );
							v2 = *q;
							if( v1 < v2 ) break; /* strcmp < */
						}
					}
					System.Runtime.InteropServices.Marshal.FreeHGlobal(ip);
					System.Runtime.InteropServices.Marshal.FreeHGlobal(ip2);
				} while (++i < m_dwNumModems);
			}
			return (0);
		}
		#endregion		
		#region connect and disconnect

		/// <summary>  Configures a modem with the specified name and then opens it. </summary>
		public int OpenLine(string modemName)
		{
			if(0 == Select(modemName))
			{
				return 0;
			}
			return OpenLine(); // just opens and configures
		}

		/// <summary>  Configures the modem at m_modemIDtable[modemIndex] and then opens it. </summary>
		public int OpenLine(uint modemIndex)
		{
			if(0 == Select(modemIndex))
			{
				return 0;
			}
			return OpenLine(); // just opens and configures
		}
		/// <summary>  Called before the line is opened to set the time-out used when a call fails. </summary>
		public void SetCallTimeout(uint x)	
		{
			m_dwCallTimeout = x;
		}
		/// <summary>  Called before the line is opened to set the time-out used after closing a line. </summary>
		public void SetDropTimeout(uint x)
		{
			m_dwDropTimeout = x;
		}
		#endregion		

		#region protected/private members


		/// resolve the event mechanism we use
		protected override void StopWaiting(ELDENIA_WAIT_RESULT result)
		{
			// The modem-specific handler runs before the base class finishes the wait, so line
			// state is settled before waiting callers resume.
			pfnWaitResultHandler(result);
			base.StopWaiting(result);
		}

		/// passes the TAPI result along with the error
		protected override int _SetError(string file, Int32 line,
		 ELDENIA_ERROR err)
		{
			// Each error is recorded together with the last TAPI result code.
			return base._SetError(file, line, err, (int)m_TAPIresult);
		}

		#region private static wrappers

		// this references private static members -
		// used internally
		private unsafe uint GetModemID(uint modemIndex)
		{
			if(modemIndex < m_dwNumModems)
			{
			   return m_modemID[modemIndex];
			}
			else
			{
			   // this is an error --caller has given us an out of range value.
			   return 0xFFFFFFFF; // (DWORD) -1; 
			}
            
		}

		// used internally
		private uint GetDeviceID()
		{
			// returns the deviceID corresponding to the currently selected modem.
			// this value changes in our Select() function. 
			return m_deviceID;
		}

		// used internally
		private static uint GetClassError()
		{
			return (uint)m_classError;
		}

		// used internally
		private void SetApplicationName(string aName)
		{
			m_pApplicationName = aName;
		}

		// used internally
		private string GetApplicationName()
		{
			return m_pApplicationName;
		}

		#region Static Instance Queue

		/// used internally to keep track of instances (  among other things )
		private int FindEmptyInstanceRegistryEntry()
		{
			// Searches the registry round-robin starting at the next-hint, wrapping at
			// maxModemInstances, and returns -1 when every slot is taken. For example with the
			// hint at 99 and slots 99 and 0 taken, it returns 1 and moves the hint to 2.
			int instance;
			int i = 0;
			instance = m_instanceRegistryNextIndex;
			if( m_instanceRegistry[instance] != null )
			{
				do 
				{
					if(i >= maxModemInstances)
					{
						instance = -1;
						break;
					}
					instance++;
					if(instance >= maxModemInstances)
					{
						instance = 0;
					}
					i++;
				} 
				while( m_instanceRegistry[instance] != null );
				if(i == maxModemInstances)
				{
					instance = -1;
				}
			}
			if(instance != -1)
			{
				int next = instance + 1;
				if(next >= maxModemInstances)
				{
					m_instanceRegistryNextIndex = 0;
				}
				else
				{
					m_instanceRegistryNextIndex = next;
				}
			}
			return instance;
		}

		// used internally
		private void SetInstanceRegistryEntry(int index,CEldeniaComModem pModem)
		{
			// Indices outside 0..maxModemInstances-1, including -1 from a full registry, are
			// ignored and the count is not changed.
			if(index >= 0 && index < maxModemInstances)
			{
				m_instanceRegistry[index] = pModem;
				m_thisInstanceRegistryIndex = index;
				m_nInstanceCount++;
			}
		}

		// used internally
		private void ResetInstanceRegistryEntry(int index)
		{
			// The count is decremented only for an in-range index, so an instance that never got a
			// slot does not disturb it.
			if(index >= 0 && index < maxModemInstances)
			{
				m_instanceRegistry[index] = null;
				m_thisInstanceRegistryIndex = -1;
				m_nInstanceCount--;
			}
		}
		#endregion

		/// used internally
		private unsafe int Shutdown()
		{
			// signal the TAPI monitor thread to shutdown.
			m_pTerminateEvent.Set();
			// lineShutdown is skipped when TAPI was never initialised and the line-app handle is
			// still zero.
			if(m_hLineApp != 0)
			{
				Module1.lineShutdown(m_hLineApp);
			}
			Module1.FreeModemIDs(m_modemID);
			m_modemID = null;
			return 1;
		}
		#endregion

		// used internally

		private void SetState(CEldeniaComModem.STATE aState)
		{
			  m_state = aState;
		}

		// used internally
		private static uint GetLineApp()
		{
			  return m_hLineApp;
		}

		// used internally
		private unsafe uint GetLine()
		{
			  // Dereferences the line handle storage; valid only while m_phLine is allocated, that
			  // is, before Dispose frees it.
			  return *m_phLine;
		}

		// used internally
		private unsafe uint GetCall()
		{
		   return *m_phCall;
		}

		// used internally
		private unsafe linecallparams_tag * GetCallParams()
		{
		   return m_pCallParams;
		}

		// used internally
		private static int SetClassError(ELDENIA_ERROR error)
		{
			m_classError = error;
			return 0;
		}
		#endregion		
		#endregion
	}
}
