using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Data;

namespace WPFCamtasia.Sorting
{
	/// <summary>
	/// Comparer for comparing 2 CollectionViewGroup instances.
	/// </summary>
	/// <remarks>Useful for sorting groups in Categorized ListViews by the group title.</remarks>
	[ExcludeFromCodeCoverage]
	public class CollectionViewGroupComparer<T> : System.Collections.Generic.Comparer<CollectionViewGroup>
	{
		private readonly Func<T, T, int> _compareFunction;

		public CollectionViewGroupComparer(Func<T, T, int> compareFunction)
		{
			_compareFunction = compareFunction;
		}

		public override int Compare(CollectionViewGroup x, CollectionViewGroup y)
		{
			// Group names are cast to T. A group whose Name is not a T throws
			// InvalidCastException, and null names pass only when T accepts null.
			return _compareFunction((T)x.Name, (T)y.Name);
		}
	}
}
