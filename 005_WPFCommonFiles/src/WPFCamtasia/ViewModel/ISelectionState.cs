using System.Collections.Generic;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// Items call back into this state when their selection or online status changes.
    /// </summary>
    public interface ISelectionState : IViewModelSelectionContainer
    {
        /// <summary>
        /// Invoke this method when an ISelectableViewModel changes.
        /// </summary>
        void NotifySelectionChanged();

        /// <summary>
        /// Returns true if itemToCheck has the same ItemPath as the first selected media item.  Returns false otherwise.
        /// </summary>
        /// <param name="itemToCheck">The BinItemViewModel object to check against the first selected media item.</param>
        bool IsFirstSelectedMedia(BinItemViewModel itemToCheck);

        /// <summary>
        /// Returns true when only 1 item is currently selected.
        /// </summary>
        bool IsSingleItemSelected { get; }

        /// <summary>
        /// Returns true when there is a single selected item and it supports previewing.
        /// </summary>
        bool CanPreviewSelectedItem { get; }

        /// <summary>
        /// Invoke this method when you want to preview the singled selected item.
        /// This method will do nothing if the CanPreviewSelectedItem property is set to false.
        /// </summary>
        void PreviewSelectedItem();

        /// <summary>
        /// This will invoke the rename on the currently selected item, if the renaming is enabled.
        /// </summary>
        /// <param name="itemToRename">The item to be renamed.</param>
        /// <param name="newText">The new text to use.</param>
        void RequestRenameSelection(BinItemViewModel itemToRename, string newText);

        /// <summary>
        /// Returns the selected items as BinItemViewModel objects.
        /// </summary>
        List<BinItemViewModel> SelectedItemsAsBinViewModels { get; }

        /// <summary>
        /// Handles the drop action when media items are dropped onto the specified BinItemViewModel.
        /// </summary>
        /// <param name="item">The BinItemViewModel representing the drop target on which the media items will be placed.</param>
        void DropSelectedOntoItem(BinItemViewModel item);

        /// <summary>
        /// Returns the file path for all selected items.
        /// </summary>
        /// <returns>List of all selected items file path.</returns>
        List<string> GetSelectedItemFilePathsForDragAndDrop();
    }
}
