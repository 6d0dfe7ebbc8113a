/*
 * Maps an item to the object that identifies its group.
 */
namespace WPFCamtasia.Sorting
{
	public interface IGroupItems<T>
	{
		object GroupItem(T item);
	}
}
