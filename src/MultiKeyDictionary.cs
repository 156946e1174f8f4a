/*
 * Two-level dictionary where an outer key maps to an inner dictionary. Reading the indexer with a
 * missing outer key first adds an empty inner dictionary. The two-key ContainsKey checks both
 * levels without adding anything.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }
            Dictionary<T2, T3> result;
            TryGetValue(key, out result); 
            return result;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> result;
        TryGetValue(key1, out result);
        // TryGetValue leaves result null for a missing outer key, so the method returns false here
        // instead of adding an entry as the indexer would.
        if (result == null)
        {
            return false;
        }

        return result.ContainsKey(key2);
    }
}
