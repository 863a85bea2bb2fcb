/*
 * Keeps a non-generic Hashtable keyed by strings behind one Mutex, so each add, lookup, removal,
 * count and enumeration copy runs while holding it. Add overwrites an existing key instead of
 * throwing. Dispose clears the table and closes the mutex, so any later call that waits on it
 * fails; Dispose must come last.
 */
using System;
using System.Threading;

namespace DalnoVan.RdrAccess
{
  /// 
  /// <summary>  Class CEldeniaHashMap is an implementation of a thread-safe hash map.
  /// 
  /// </summary>
  /// <seealso cref="'CEldeniaHashMap'">
  /// </seealso>
  /// 
  public class CEldeniaHashMap
  {
    private System.Collections.Hashtable mpMap;
    /// <summary>
    /// Guards every access to mpMap; each method takes it with WaitOne and releases it before
    /// returning.
    /// </summary>
    private Mutex mpMutex;

    /// <summary>  Constructor of the object.
    /// 
    /// </summary>
    public CEldeniaHashMap()
    {
      mpMap = new System.Collections.Hashtable();
      // Created unowned, so the first WaitOne on any thread succeeds at once.
      mpMutex = new System.Threading.Mutex(false);
    }

    public virtual void Dispose()
    {
      mpMap.Clear();
      mpMutex.Close();
      GC.SuppressFinalize(this);
    }

    public void Add(string key, object value)
    {
      mpMutex.WaitOne();
      // The indexer adds or replaces, so a duplicate key overwrites the stored value.
      mpMap[key] = value;
      mpMutex.ReleaseMutex();
    }

    public bool Contains(string key)
    {
      bool lTransfValue;
      mpMutex.WaitOne();
      lTransfValue = mpMap.ContainsKey(key);
      mpMutex.ReleaseMutex();
      return lTransfValue;
    }

    public object GetAt(string key)
    {
      object lTransfValue;
      mpMutex.WaitOne();
      // A missing key yields null, the same as a stored null; Contains tells them apart.
      lTransfValue = mpMap[key];
      mpMutex.ReleaseMutex();
      return lTransfValue;
    }

    public void RemoveAt(string key)
    {
      mpMutex.WaitOne();
      mpMap.Remove(key);
      mpMutex.ReleaseMutex();
    }

    public void RemoveAll()
    {
      mpMutex.WaitOne();
      mpMap.Clear();
      mpMutex.ReleaseMutex();
    }

    public bool IsEmpty()
    {
      bool lTransfValue;
      mpMutex.WaitOne();
      lTransfValue = mpMap.Count == 0;
      mpMutex.ReleaseMutex();
      return lTransfValue;
    }

    public int GetCount()
    {
      int lTransfValue;
      mpMutex.WaitOne();
      lTransfValue = mpMap.Count;
      mpMutex.ReleaseMutex();
      return lTransfValue;
    }

    public CEldeniaEnumerator GetEnumerator()
    {
      // The enumerator walks a copy taken under the mutex, so later changes do not break it.
      System.Collections.Hashtable lCopy;
      mpMutex.WaitOne();
      lCopy = (System.Collections.Hashtable)mpMap.Clone();
      mpMutex.ReleaseMutex();
      return new CEldeniaEnumerator(this, lCopy.GetEnumerator());
    }

    public void Destroy()
    {
      GC.SuppressFinalize(this);
    }
  }
}
