namespace WPFCamtasia.Sorting
{
	/// <summary>
	/// Reverses the sort order of a SortStrategy.
	/// </summary>
	/// <remarks>
	/// This this useful for reversing a SortStrategy in case you use a shared/static instance of SortStrategy. Creating a new
	/// instance of SortStrategy does not provide the same level of memory optimization.
	/// </remarks>
	public class ReverseSort : SortStrategy
	{
		public SortStrategy InnerSortStrategy { get; }

		public ReverseSort(SortStrategy sortStrategy)
		{
			InnerSortStrategy = sortStrategy;
		}

		public override int Compare(object x, object y)
		{
			// Swapping the arguments reverses the order without negating the result, which would
			// overflow when the inner compare returns int.MinValue.
			return InnerSortStrategy.Compare(y, x);
		}
	}
}
