/*
 * Clears selected items while leaving one given item untouched.
 */
namespace WPFCamtasia.ViewModel
{
	public interface IViewModelSelectionContainer
	{
		void ClearSelectedItems(ISelectableViewModel itemToSkip);
	}
}
