using System.Collections;
using System.Collections.Generic;

namespace WPFCamtasia.Sorting
{
	/// <summary>
	/// This is a non-generic SortStrategy class as .Net's CollectionViewSource requires a non-generic sorting strategy.
	/// </summary>
	public abstract class SortStrategy : IComparer
	{
		public abstract int Compare(object x, object y);
	}

	/// <summary>
	/// Abstract base class for defining and reusing sorts on the concrete implementations and adds some common functionality.
	/// </summary>
	/// <remarks>
	/// <p>SortStrategies, while used to sort any type of object, are specific to the type of item that they contain allowing them to be strongly typed.</p>
	/// </remarks>
	public abstract class SortStrategy<T> : SortStrategy, IComparer<T>
	{
		/// <summary>
		/// The new keyword hides the object overload for callers typed as SortStrategy&lt;T&gt;;
		/// the override below forwards to this method.
		/// </summary>
		public abstract new int Compare(T x, T y);

		public override int Compare(object x, object y)
		{
			// Throws InvalidCastException when either item is not a T.
			return Compare((T)x, (T)y);
		}
	}
}
