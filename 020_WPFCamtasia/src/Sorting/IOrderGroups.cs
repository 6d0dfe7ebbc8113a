/*
 * Compares two items by group and returns an int comparison result.
 */
namespace WPFCamtasia.Sorting
{
	public interface IOrderGroups<T>
	{
		int CompareGroup(T one, T two);
	}
}
