/*
 * Selection state for bin items. Besides the clearing it inherits, it reports facts about the
 * selection, previews, renames and drops the selection, and lists selected file paths for drag and
 * drop.
 */
using System.Collections.Generic;

namespace WPFCamtasia.ViewModel
{
  public interface ISelectionState : IViewModelSelectionContainer
  {
    void NotifySelectionChanged();
    bool IsFirstSelectedMedia(BinItemViewModel itemToCheck);
    bool IsSingleItemSelected { get; }
    bool CanPreviewSelectedItem { get; }
    void PreviewSelectedItem();
    void RequestRenameSelection(BinItemViewModel itemToRename, string newText);
    List<BinItemViewModel> SelectedItemsAsBinViewModels { get; }
    void DropSelectedOntoItem(BinItemViewModel item);
    List<string> GetSelectedItemFilePathsForDragAndDrop();
  }
}
