using System;
using System.Threading;

namespace DalnoVan.RdrAccess
{
    public partial class CEldeniaEvent
    {
        public void Set()
        {
            if (mManFlag)
                mManEvent.Set();
            else
                mAutoEvent.Set();
        }

        public void Reset()
        {
            if (mManFlag)
                mManEvent.Reset();
            else
                mAutoEvent.Reset();
        }
    }

    /// <summary>
    /// The worker thread: it sleeps until StartWaiting signals startEvent, then runs payload(),
    /// which ends by calling StopWaiting; dtorEvent (set by Dispose) ends the thread.
    /// waitEvents holds the action event (slot 0) and the cancel signal (slot 1).
    /// </summary>
    public partial class CEldeniaWaitObject
    {
        public CEldeniaWaitObject()
        {
            derivedClassname = GetType().Name;
            startEvent = new CEldeniaEvent(false);
            dtorEvent = new CEldeniaEvent(true);
            threadAcknowledge = new CEldeniaEvent(false);
            syncEvent = new CEldeniaEvent(true);
            waitEvents = new CEldeniaEvent[2];
            waitEvents[1] = new CEldeniaEvent(false);
            workerThreadState = (int)ELDENIA_WORKER_STATE.ELDENIA_WS_DORMANT;
            waitResult = ELDENIA_WAIT_RESULT.ELDENIA_WAIT_COMPLETE;
            syncTimeout = 0;
            hThread = new Thread(WorkerThread);
            hThread.IsBackground = true;
            hThread.Name = derivedClassname;
            hThread.Start();
        }

        private void WorkerThread()
        {
            CEldeniaEvent[] events = new CEldeniaEvent[] { startEvent, dtorEvent };
            while (CEldeniaEvent.WaitAny(events, 2, Timeout.Infinite) == 0)
            {
                try
                {
                    payload();
                }
                catch (Exception)
                {
                    if (workerThreadState == (int)ELDENIA_WORKER_STATE.ELDENIA_WS_RUNNING)
                        StopWaiting(ELDENIA_WAIT_RESULT.ELDENIA_WAIT_ERROR);
                }
            }
            if (mpThreadIsDead != null)
                mpThreadIsDead.Set();
        }

        /// <summary>
        /// Hands the work to the worker thread. Returns ELDENIA_WAITING once started, or
        /// ELDENIA_WAIT_BUSY while a previous payload still runs (a canceled one has ended).
        /// </summary>
        protected ELDENIA_WAIT_RESULT StartWaiting(CEldeniaEvent actionEvent, uint timeout)
        {
            if (workerThreadState == (int)ELDENIA_WORKER_STATE.ELDENIA_WS_RUNNING
                && waitResult == ELDENIA_WAIT_RESULT.ELDENIA_WAITING)
                return ELDENIA_WAIT_RESULT.ELDENIA_WAIT_BUSY;
            waitEvents[0] = actionEvent;
            actionTimeout = timeout;
            waitResult = ELDENIA_WAIT_RESULT.ELDENIA_WAITING;
            syncEvent.Reset();
            waitEvents[1].Reset();
            workerThreadState = (int)ELDENIA_WORKER_STATE.ELDENIA_WS_RUNNING;
            startEvent.Set();
            return waitResult;
        }

        /// <summary>True once CancelWaiting has asked the running payload to stop.</summary>
        protected bool CancelRequested()
        {
            return waitEvents[1].WaitOne(0);
        }
    }
}
