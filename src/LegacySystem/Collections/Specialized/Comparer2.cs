/*
 * Adapts a Comparison<T> delegate into a Comparer<T>, so a plain lambda can go wherever a Comparer
 * or IComparer is required.
 */
using System;
using System.Collections.Generic;

namespace LegacySystem.Collections.Specialized
{

	public class Comparer2<T> : Comparer<T>
	{
		private readonly Comparison<T> _compareFunction;

		public Comparer2(Comparison<T> comparison)
		{
			// A null delegate fails here at construction, not later on the first Compare call.
			if (comparison == null)
			{
				throw new ArgumentNullException("comparison");
			}

			_compareFunction = comparison;
		}

		public override int Compare(T arg1, T arg2)
		{
			return _compareFunction(arg1, arg2);
		}
	}


}
