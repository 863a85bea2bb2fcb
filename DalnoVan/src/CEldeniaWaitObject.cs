/*
 * Implements a wait-and-notify object. A worker reports a result through StopWaiting, which may
 * signal an application event, marks the worker dormant and sets syncEvent. WaitForSync and
 * WaitForCompletion then consume syncEvent. Before starting, callers set the sync timeout, the
 * notification event and the options. StartPayload stores the sync timeout and then waits with
 * uint.MaxValue. CancelWaiting signals the second wait event while the worker is running, then
 * blocks on threadAcknowledge, which StopWaiting sets only for a cancelled result.
 */
using System;
using System.Runtime.InteropServices;
//
using DalnoVan.RdrAccess;

namespace DalnoVan {
namespace RdrAccess {
    //==========
    // CEldeniaWaitObject
    public partial class CEldeniaWaitObject : CEldeniaErrorBase
    {
        /// <summary>
        /// Static, so Set_Traffic_Log on any instance changes the value that every instance sees.
        /// </summary>
        public static int TrafficLog = 0;

        private CEldeniaEvent[] waitEvents;
	
        System.Threading.Thread hThread;
        private string derivedClassname;
	    private int workerThreadState;
        //
	    private uint actionTimeout;
        //
        private ELDENIA_WAIT_RESULT waitResult;
	    private CEldeniaEvent startEvent;
	    private CEldeniaEvent dtorEvent;
	    private CEldeniaEvent threadAcknowledge;
	    private CEldeniaEvent syncEvent;
        private CEldeniaEvent appEvent;
	    private CEldeniaEvent mpThreadIsDead;

	    private uint syncTimeout;
	    //
	    private unsafe HWND__* hWnd;
        private uint wmsg;
        private uint options;

	    public void SetSyncTimeout(uint timeout)
	    {
		    syncTimeout = timeout;
	    }

	    public void SetNotifyOptions(uint options)
	    {
		    this.options = options;
	    }

        public void Set_Traffic_Log(int traffic)
	    {
            TrafficLog = traffic;
	    }

	    public void SetEventNotification(CEldeniaEvent eventarg)
	    {
		    SetEventNotification(eventarg, 0);
	    }

	    /// <summary>
	    /// Replaces the notification event and also overwrites syncTimeout; the one-argument
	    /// overload therefore resets the sync timeout to 0.
	    /// </summary>
	    public void SetEventNotification(CEldeniaEvent eventarg, uint argNewSyncTimeout)
	    {
		    appEvent = eventarg;
		    SetSyncTimeout(argNewSyncTimeout);
	    }
	    //
        public int StillWaiting()
        {
		    // Returns 1 only while waitResult still equals ELDENIA_WAITING; any result recorded by
		    // StopWaiting makes it 0.
		    return((waitResult == ELDENIA_WAIT_RESULT.ELDENIA_WAITING) ? 1 : 0);
        }
	    //
	    public int WaitForSync(uint timeout)
	    {
	        // The cast turns uint.MaxValue into -1, which the wait treats as infinite. After a
	        // successful wait the event is reset, so a manual-reset syncEvent cannot satisfy the
	        // next WaitForSync call.
	        int result = ((syncEvent.WaitOne((Int32)(timeout)))) ? 1 : 0;
		    //
		    if (result != 0)
			    syncEvent.Reset();
		    return(result);
	    }
	    //
	    public ELDENIA_WAIT_RESULT GetWaitResult()
	    {
		    return(waitResult);
	    }
	    //
        public virtual void Dispose()
	    {
		    // dtorEvent is signalled before its own Dispose call.
		    dtorEvent.Set();
		    startEvent.Dispose();
		    syncEvent.Dispose();
		    threadAcknowledge.Dispose();
		    dtorEvent.Dispose();
            GC.SuppressFinalize(this);
	    }

	    public virtual ELDENIA_WAIT_RESULT StartPayload(CEldeniaEvent actionEvent, uint syncTimeout)
	    {
		    SetSyncTimeout(syncTimeout);
		    return(StartWaiting(actionEvent, uint.MaxValue));
	    }

	    /**
	    * @brief Wait for complete action, to respond to state change by positive thread result
	    * @param timeout Timeout in milliseconds
	    * @return TRUE for success, FALSE for failure.
	    */
        [return: MarshalAs(UnmanagedType.U1)] 
        public virtual bool WaitForCompletion(int timeout)
        {
            // A negative timeout survives the two casts: -1 becomes uint.MaxValue, then -1 again,
            // which means an unbounded wait.
            return((WaitForSync((uint)timeout) == 1) ? true : false);
        }
        //
        protected virtual void payload()
        {
        }

        /**
         * @brief Called by away, Starts execution of receive thread
         * @param actionEvent Event to fire when state changes to 'complete', or becomes idle
         */
        protected ELDENIA_WAIT_RESULT StartWaiting(CEldeniaEvent actionEvent)
        {
	        return(StartWaiting(actionEvent, uint.MaxValue));
        }
	    //
	    protected virtual void StopWaiting(ELDENIA_WAIT_RESULT result)
	    {
		    // The result is stored first, so StillWaiting and GetWaitResult already report it when
		    // the events fire.
		    waitResult = result;
		    // Every result other than a cancel notifies the app event. A cancel notifies it only
		    // when the ELDENIA_WAIT_NOTIFY_CANCEL bit is set in options.
		    if (result != ELDENIA_WAIT_RESULT.ELDENIA_WAIT_CANCELED || (options & (uint)ELDENIA_WAIT_NOTIFY_OPTIONS.ELDENIA_WAIT_NOTIFY_CANCEL) != 0)
		    {
			    CEldeniaEvent pEvent = appEvent;
                if (pEvent != null)
			    {
				    // With the SETEVENT option the app event is left signalled. Otherwise a manual
				    // event is set and then immediately reset, which only releases threads already
				    // waiting on it.
				    if ((options & (uint)ELDENIA_WAIT_NOTIFY_OPTIONS.ELDENIA_WAIT_NOTIFY_SETEVENT) != 0)
					    pEvent.Set();
				    else
				    {
					    pEvent.Set();
					    pEvent = appEvent;
					    if (pEvent.isManual())
						    pEvent.Reset();
				    }
			    }
		    }
            // The worker is marked dormant before syncEvent is set, so a thread released by
            // WaitForSync already sees isDormant() return 1.
            this.workerThreadState = (int)ELDENIA_WORKER_STATE.ELDENIA_WS_DORMANT;
            this.syncEvent.Set();
		    //
		    if (waitResult == ELDENIA_WAIT_RESULT.ELDENIA_WAIT_CANCELED)
			    threadAcknowledge.Set();
	    }

        /**
	    * @brief Called by away, Stops wait on receive; does thread exit. Object can reusue the thread
	    * @param timeout Timeout in milliseconds
	    * @return TRUE for success, -1 on error.
	    */
        protected int CancelWaiting(uint timeout)
        {
            // The result stays -1 when the worker is not running or when threadAcknowledge is not
            // signalled within the timeout; it becomes 1 only after an acknowledged cancel.
            int result = (-1);
		    //
		    if (workerThreadState == (int)ELDENIA_WORKER_STATE.ELDENIA_WS_RUNNING)
		    {
			    waitEvents[1].Set();
			    //
                if (threadAcknowledge.WaitOne((int)timeout))
				    result = 1;
            }
		    return(result);
        }

        protected string GetDerivedClassname()
        {
		    return(derivedClassname);
        }

	    protected int isDormant()
	    {
            return((workerThreadState == (int)ELDENIA_WORKER_STATE.ELDENIA_WS_DORMANT) ? 1 : 0);
	    }
    }
    //
} //end namespace RdrAccess
} //end namespace DalnoVan
