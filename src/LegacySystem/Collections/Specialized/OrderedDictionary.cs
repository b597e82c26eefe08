/*
 * A dictionary that keeps its entries in insertion order, so an entry can be read and removed by
 * its key or by its index in that order. MAI0 keeps its command chain in one.
 */
using System.Collections.Generic;

namespace LegacySystem.Collections.Specialized
{
	public class OrderedDictionary<TKey, TValue>
	{
		private readonly Dictionary<TKey, TValue> values = new Dictionary<TKey, TValue>();
		private readonly List<TKey> keys = new List<TKey>();

		public int Count
		{
			get
			{
				return keys.Count;
			}
		}

		public TValue this[int index]
		{
			get
			{
				return values[keys[index]];
			}
		}

		public void Add(TKey key, TValue value)
		{
			values.Add(key, value);
			keys.Add(key);
		}

		public bool Remove(TKey key)
		{
			if (!values.Remove(key))
			{
				return false;
			}
			keys.Remove(key);
			return true;
		}

		public void RemoveAt(int index)
		{
			values.Remove(keys[index]);
			keys.RemoveAt(index);
		}
	}
}
