using System;

namespace DalnoVan.RdrAccess
{
  /// 
  /// <summary>  Class CEldeniaEnumerator is an object to access members of a hash map
  /// 
  /// </summary>
  /// <seealso cref="'CEldeniaHashMap'">
  /// </seealso>
  /// 
  public class CEldeniaEnumerator
  {
    private CEldeniaHashMap mpEldeniaHashMap;
    private System.Collections.IDictionaryEnumerator mpEnumerator;

    /// <summary>  Constructor of the CEldeniaEnumerator object.
    /// 
    /// </summary>
    /// <param name="spEldeniaHashMap">the Hash map to be accessed
    /// </param>
    /// <param name="spDictionaryEnumerator">the dictionary enumerator as present in the Dictionary class
    /// 
    /// </param>
    public CEldeniaEnumerator(CEldeniaHashMap spEldeniaHashMap, System.Collections.IDictionaryEnumerator spDictionaryEnumerator)
    {
      mpEldeniaHashMap = spEldeniaHashMap;
      mpEnumerator = spDictionaryEnumerator;
    }

    /// <summary>
    /// Drops references only; the map and the enumerator remain valid for other holders.
    /// </summary>
    public virtual void Dispose()
    {
      mpEldeniaHashMap = null;
      mpEnumerator = null;
    }

    /// <summary>  Move the enumerator to the next position of the list
    /// 
    /// </summary>
    /// <returns>true for successfull, false if no elements any longer
    /// 
    /// </returns>
    public bool MoveNext()
    {
      // This goes straight to the enumerator of the copy GetEnumerator took, so other threads
      // may change the map meanwhile; their changes are not seen.
      return mpEnumerator.MoveNext();
    }

    /// <summary> Resets the enumerator to the initial state.
    /// 
    /// </summary>
    public void Reset()
    {
      mpEnumerator.Reset();
    }

    /// <summary> Gets the value of the current position
    /// 
    /// </summary>
    /// <returns> the current element of the list
    /// 
    /// </returns>
    public System.Object GetCurrentValue()
    {
      return mpEnumerator.Value;
    }

    /// <summary> Gets the key of the current position
    /// 
    /// </summary>
    /// <returns> the current key of the list
    /// 
    /// </returns>
    public string GetCurrentKey()
    {
      // Returns null when the current key is not a string.
      return (mpEnumerator.Key as string);
    }

    public void Destroy()
    {
      GC.SuppressFinalize(this);
    }
  }
}
