/*
 * Extends IViewModelSelectionContainer with queries over the current BinItemViewModel selection
 * and actions on it: notify, preview, rename, drop onto an item, and collecting file paths for
 * drag and drop.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.ViewModel;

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
