/*
 * Wraps the generic enumerator of an IDictionary<TKey,TValue> as a non-generic
 * IDictionaryEnumerator, so code written against the old collection interfaces can walk a generic
 * dictionary. Every member forwards to the one inner enumerator, so MoveNext must return true
 * before Entry, Key, Value or Current are read.
 */
using System.Collections;
using System.Collections.Generic;

namespace LegacySystem.Collections.Specialized
{
	public class DictionaryEnumerator<TKey, TValue> : IDictionaryEnumerator
	{
		private readonly IEnumerator<KeyValuePair<TKey, TValue>> impl;

		public DictionaryEnumerator(IDictionary<TKey, TValue> value)
		{
			this.impl = value.GetEnumerator();
		}

		#region IDictionaryEnumerator Members

		public void Dispose()
		{
			impl.Dispose();
		}

		public void Reset()
		{
			this.impl.Reset();
		}

		public bool MoveNext()
		{
			return this.impl.MoveNext();
		}

		public DictionaryEntry Entry
		{
			get
			{
				var current = this.impl.Current;

				return new DictionaryEntry(current.Key, current.Value);
			}
		}

		public object Key
		{
			get
			{
				return this.impl.Current.Key;
			}
		}

		public object Value
		{
			get
			{
				return impl.Current.Value;
			}
		}

		/// <summary>
		/// Returns the current pair as a boxed DictionaryEntry, built anew on each read.
		/// </summary>
		public object Current
		{
			get
			{
				return this.Entry;
			}
		}

		#endregion
	}
}
