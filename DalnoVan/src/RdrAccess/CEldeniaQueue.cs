/*
 * Wraps a non-generic Queue with a Mutex so that enqueue, dequeue, peek, count and clear each run
 * under the lock. The Unprotected methods skip the lock and leave exclusion to a caller that holds
 * it through Lock and Unlock.
 */
using System;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess
{
	public class CEldeniaQueue
	{
		private Queue mpQueue;

		private Mutex mpMutex;

		public CEldeniaQueue()
		{
			this.mpQueue = new Queue();
			this.mpMutex = new Mutex(false);
		}

		public int GetCount()
		{
			// A Mutex must be released on the thread that waited on it. It is reentrant, so
			// IsEmpty can be called while Lock is held.
			this.mpMutex.WaitOne(-1, false);
			int count = this.mpQueue.Count;
			this.mpMutex.ReleaseMutex();
			return count;
		}

		public int UnprotectedGetCount()
		{
			return this.mpQueue.Count;
		}

		public void Clear()
		{
			this.mpMutex.WaitOne(-1, false);
			this.mpQueue.Clear();
			this.mpMutex.ReleaseMutex();
		}

		public void Lock()
		{
			this.mpMutex.WaitOne(-1, false);
		}

		public void Unlock()
		{
			this.mpMutex.ReleaseMutex();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsEmpty()
		{
			return 0 == this.GetCount();
		}

		public virtual void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Enqueue(object sObject)
		{
			this.mpMutex.WaitOne(-1, false);
			this.mpQueue.Enqueue(sObject);
			this.mpMutex.ReleaseMutex();
			return true;
		}

		public object Peek()
		{
			this.mpMutex.WaitOne(-1, false);
			// On an empty queue, Queue.Peek and Queue.Dequeue throw InvalidOperationException.
			object obj = this.mpQueue.Peek();
			this.mpMutex.ReleaseMutex();
			return obj;
		}

		public object Dequeue()
		{
			this.mpMutex.WaitOne(-1, false);
			object obj = this.mpQueue.Dequeue();
			this.mpMutex.ReleaseMutex();
			return obj;
		}

		public object UnprotectedDequeue()
		{
			return this.mpQueue.Dequeue();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool UnprotectedEnqueue(object sObject)
		{
			this.mpQueue.Enqueue(sObject);
			return true;
		}
	}
}
