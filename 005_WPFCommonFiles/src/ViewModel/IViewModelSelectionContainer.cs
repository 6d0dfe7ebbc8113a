/*
 * Clears the selected items, skipping the one passed in.
 */
namespace WPFCommonFiles.ViewModel;

public interface IViewModelSelectionContainer
{
    void ClearSelectedItems(ISelectableViewModel itemToSkip);
}
