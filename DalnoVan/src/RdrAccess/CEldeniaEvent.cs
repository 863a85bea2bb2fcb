/*
 * Wraps either a .NET AutoResetEvent or a ManualResetEvent, chosen once at construction by
 * mManFlag, and every instance method dispatches on that flag. WaitAny converts an array of
 * wrappers into WaitHandles up to the first null and waits on them. The Kernel32 helper forwards
 * event creation and handle closing to Module1, and ReplaceHandleTest uses it to swap a freshly
 * created native event into the wrapped handle.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess {

    /// <summary>
    /// Each method passes its arguments straight through to the matching Module1 method and returns
    /// its result.
    /// </summary>
    internal static class Kernel32
    {
        // Managed replacements (stubs/Win32): kernel32 is not there on Linux.
        public static IntPtr CreateEventA(IntPtr lpEventAttributes, int bManualReset, int bInitialState, string lpName)
        {
            return Module1.CreateEventA(lpEventAttributes, bManualReset, bInitialState, lpName);
        }

        public static int CloseHandle(IntPtr hObject)
        {
            return Module1.CloseHandle(hObject);
        }
    }

    public partial class CEldeniaEvent
    {
        private bool mManFlag;
        private System.Threading.AutoResetEvent mAutoEvent;
        private System.Threading.ManualResetEvent mManEvent;
        //
        private void init([MarshalAs(UnmanagedType.U1)] bool manualResetEvent)
        {
            // Exactly one of the two event fields is created; the other stays null for the life of
            // the instance.
            mManFlag = manualResetEvent;
            if (manualResetEvent)
            {
                //Create a manual event that starts out in the non-signaled state.
                mManEvent = new System.Threading.ManualResetEvent(false);
            }
            else {
                //Create an auto event that starts in the non-signaled state.
                mAutoEvent = new System.Threading.AutoResetEvent(false);
            }
        }
        //
        public CEldeniaEvent([MarshalAs(UnmanagedType.U1)] bool manualResetEvent )
        {
            init(manualResetEvent);
        }
        //
        public CEldeniaEvent()
        {
            init( false );
        }

        /// <summary>
        /// Dispose only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool WaitOne(int millisecondsTimeout)
        {
            // Both branches pass exitContext false; a timeout of -1 waits indefinitely.
            bool result = false;
            //
            if (mManFlag)
                result = mManEvent.WaitOne(millisecondsTimeout, false);
            else
                result = mAutoEvent.WaitOne(millisecondsTimeout, false);
            return (result);
        }
        //
        public static int WaitAny(CEldeniaEvent[] controlEvents, int numEvents, int millisecondsTimeout)
        {
            // Create an array of WaitHandles equal to the size of the controlEvents array
            int result;
            // The array is sized to numEvents and trimmed later to the number of events actually
            // copied.
            System.Threading.WaitHandle[] events = new System.Threading.WaitHandle[numEvents];
            result = 0;
            //
            if (0 < numEvents) {
                // Copying stops at the first null or after numEvents entries. For example, with
                // [a, b, null, c] and numEvents 4, result ends at 2 and only a and b are waited
                // on. A returned index refers to positions in controlEvents before that null.
                while (controlEvents[result] != null) {
                    //For each event in the array, copy it into a WaitHandle
                    CEldeniaEvent thisEvent = controlEvents[result];
                    if (thisEvent.mManFlag)
                        events[result] = thisEvent.mManEvent;
                    else
                        events[result] = thisEvent.mAutoEvent;
                    //
                    ++result;
                    if (result >= numEvents)
                        break;
                }
            }
            // Waits on the events before the first null; with none it only waits out the timeout.
            System.Array.Resize(ref events, result);
            // With no usable events it sleeps for the whole timeout and reports
            // WaitHandle.WaitTimeout, as if nothing had fired.
            if (result == 0) {
                System.Threading.Thread.Sleep(millisecondsTimeout);
                return System.Threading.WaitHandle.WaitTimeout;
            }
            return System.Threading.WaitHandle.WaitAny(events, millisecondsTimeout, false);
        }
        //
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isManual()
        {
            return (mManFlag);
        }
        //
        public unsafe void SetHandle(void *nativeHandle)
        {
            IntPtr newSafeHandle;
            if (mManFlag) {
                newSafeHandle = new IntPtr( nativeHandle );
                // Replaces the OS handle inside whichever event kind this instance wraps.
                mManEvent.Handle = newSafeHandle;
            }
            else {
                newSafeHandle = new IntPtr(nativeHandle);
                mAutoEvent.Handle = newSafeHandle;
            }
        }
        //
        public unsafe void *GetHandle()
        {
            IntPtr result;
            result = new IntPtr();
            if (mManFlag)
                result = mManEvent.Handle;
            else
                result = mAutoEvent.Handle;
            // Returns the raw OS handle of the wrapped event as an untyped pointer.
            return(result.ToPointer());
        }
        //
        public unsafe void ReplaceHandleTest()
        {
            // Creates an unnamed, initially non-signalled native event of this instance's reset kind.
            void* event1 = Kernel32.CreateEventA(IntPtr.Zero, mManFlag ? 1 : 0, 0, null).ToPointer();
            // The native event is created with this instance's reset kind, so the flag and the new
            // handle stay consistent.
            SetHandle(event1);
        }
    };
}
