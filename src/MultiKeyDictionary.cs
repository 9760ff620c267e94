/// <summary>
/// Comparable to Dictionary<string,Dictionary<int, bool>>
/// but with sub keys, tracking
/// </summary>

using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{

	/// <summary>
	/// Reading a missing outer key creates and stores an empty inner dictionary, so this indexer
	/// never throws but can add entries.
	/// </summary>
	public new Dictionary<T2, T3> this[T1 key]
	{
		get
		{
			if (!ContainsKey(key))
				Add(key, new Dictionary<T2, T3>());

			Dictionary<T2, T3> ret;
			TryGetValue(key, out ret);

			return ret;
		}
	}


	public bool ContainsKey(T1 key1, T2 key2)
	{
		Dictionary<T2, T3> dic;

		TryGetValue(key1, out dic);

		// A missing first key leaves dic null, so the result is false and no entry is created.
		if (dic == null)
			return false;

		return dic.ContainsKey(key2);
	}

}
