/*
 * Two-level dictionary. The indexer creates an empty inner dictionary for a missing outer key, so
 * even a read adds an entry, while ContainsKey with two keys checks without adding anything.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
	public Dictionary<T2, T3> this[T1 key]
	{

		get
		{
			if (!ContainsKey(key))
			{
				Add(key, new Dictionary<T2, T3>());
			}
			
			Dictionary<T2, T3> retVal;
			TryGetValue(key, out retVal);
			return retVal;
		}
	}
	
	public bool ContainsKey(T1 key1, T2 key2)
	{
		Dictionary<T2, T3> retVal;
		TryGetValue(key1, out retVal);
    	// TryGetValue leaves retVal null when key1 is absent.
    	if (retVal == null)
		{
    		return false;
		}
		
		return (retVal.ContainsKey(key2));
	}
}
