// Hashtable.cs
//

namespace LegacySystem.Collections
{
	using System;
    using System.Linq;
	using System.Collections.Generic;
	
	
	using System.Collections;
	
	/// <summary>
	/// List of objects that can also be copied untyped into an array of a chosen element type.
	/// </summary>
	public class ArrayList : List<object>
	{
		public ArrayList ()
		{
		}
		
		/// <summary>
		/// Copies every item of the non-generic sequence, boxing value types.
		/// </summary>
		public ArrayList (IEnumerable enumerable) : base(enumerable.Cast<object>())
		{
		}
		
		public Array ToArray (Type elementType)
		{
			Array arr = Array.CreateInstance (elementType, this.Count);
			
			// Array.Copy casts each element, so an item that is not of elementType throws
			// InvalidCastException.
			Array.Copy (this.ToArray (), arr, this.Count);
			
			return arr;
		}
	}
		
	/// <summary>
	/// Object-keyed dictionary that also exposes the non-generic dictionary and collection
	/// interfaces, so code written against the Hashtable API compiles against it.
	/// </summary>
	public class Hashtable : Dictionary<object, object>, System.Collections.ICollection, System.Collections.IEnumerable,
		System.Collections.IDictionary
	{
		public Hashtable ()
		{
		}
		
		public Hashtable (int capacity) : base (capacity)
		{
		}
		
		public Hashtable (IDictionary<object, object> dictionary) : base (dictionary)
		{
		}

		/// <summary>
		/// Through IDictionary, reading a missing key gives null instead of throwing, and writing
		/// adds or replaces.
		/// </summary>
		object IDictionary.this[object key]
		{
			get
			{
				object val;
				this.TryGetValue (key, out val);
				
				return val;
			} set
			{
				base[key] = value;	
			}
		}
		
		/// <summary>
		/// Adapts the generic dictionary enumerator to IDictionaryEnumerator, yielding
		/// DictionaryEntry pairs.
		/// </summary>
		[Serializable]
		public struct HashtableEnumerator : System.Collections.IDictionaryEnumerator, IEnumerator<DictionaryEntry>
		{
			/// <summary>
			/// A mutable struct field; marking it readonly would make MoveNext advance a copy.
			/// </summary>
			Dictionary<object, object>.Enumerator CurrentImpl;

			public HashtableEnumerator (Dictionary<object, object>.Enumerator wrap)
			{
				CurrentImpl = wrap;
			}

			DictionaryEntry IEnumerator<DictionaryEntry>.Current
			{
				get { return Entry; }
			}
			
			public object Current
			{ get { return Entry; }}
			
			public void Reset ()
			{
				// Reset is only reachable through the boxed interface, so the enumerator is boxed,
				// reset, and unboxed back into the field.
				System.Collections.IEnumerator impl = CurrentImpl;
				impl.Reset();
				CurrentImpl = (Dictionary<object, object>.Enumerator)impl;
			}
			
			public bool MoveNext ()
			{
				return CurrentImpl.MoveNext();
			}
			
			public void Dispose ()
			{
				CurrentImpl.Dispose();
			}
			
			public System.Object Key
			{
				get
				{
					return CurrentImpl.Current.Key;	
				}
			}
			
			public System.Object Value
			{
				get
				{
					return CurrentImpl.Current.Value;	
				}
			}
			
			public DictionaryEntry Entry
			{
				get
				{
					// Builds a fresh pair from the current key and value on each read.
					return new DictionaryEntry (CurrentImpl.Current.Key, CurrentImpl.Current.Value);
				}
			}
			
			public static implicit operator DictionaryEntry (HashtableEnumerator he)
			{
				return he.Entry;	
			}
		}

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            var impl = base.GetEnumerator();
            return new HashtableEnumerator(impl);
        }

        System.Collections.IDictionaryEnumerator System.Collections.IDictionary.GetEnumerator()
        {
            var impl = base.GetEnumerator();
            return new HashtableEnumerator(impl);
        }
		
		/// <summary>
		/// Named as in IDictionary; it checks keys only.
		/// </summary>
		public bool Contains (object key)
		{
			return this.ContainsKey (key);
		}
	
		public object Clone ()
		{
			// Shallow copy: keys and values are shared references.
			return new Hashtable (this);
		}
		
		/// <summary>
		/// Hides the Dictionary indexer so a missing key reads as null instead of throwing
		/// KeyNotFoundException; assignment adds or overwrites.
		/// </summary>
		public new object this[object key]
		{
			get
			{
				object val = null;
				this.TryGetValue (key, out val);
				return val;
			}
			set
			{
				base[key] = value;	
			}
		}
		
		/// <summary>
		/// Hides the generic enumerator, so foreach over a Hashtable yields DictionaryEntry items
		/// typed as object.
		/// </summary>
		public new System.Collections.IDictionaryEnumerator GetEnumerator ()
		{
			return ((System.Collections.IDictionary)this).GetEnumerator ();	
		}
	}
}
