/*
 * Keeps an observable list of bin items and works out the selection from each item's IsSelected
 * flag, building it again on every read. Items call back into this class through ISelectionState
 * when their selection or online status changes. The concrete bin supplies the actions that work
 * on the selection, and an analytics tracker is required when the bin is constructed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonFiles.Analytics;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel;

public abstract class BinViewModelBase<TItems> : ViewModelBase, ISelectionState, IViewModelSelectionContainer
    where TItems : BinItemViewModel
{
    protected BinViewModelBase(IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
    {
        EditingAnalyticsEventTracker = editingAnalyticsEventTrackerTracker ??
                                       throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
    }

    protected IEditingAnalyticsEventTracker EditingAnalyticsEventTracker { get; }

    private readonly ObservableCollection<TItems> _items = new();

    public virtual ObservableCollection<TItems> Items => _items;

    /// <summary>
    /// A new snapshot is built on each access by scanning every item, so code that reads it several
    /// times, such as IsFirstSelectedMedia, scans the list once for each read.
    /// </summary>
    public virtual ReadOnlyCollection<TItems> SelectedItems
        => Items.Where(i => i.IsSelected).ToList().AsReadOnly();

    public bool IsSingleItemSelected => SelectedItems.Count == 1;

    #region ISelectionState Methods

    public abstract void AddSelectedToTimeline();

    public abstract void RemoveSelectedItems();

    public abstract void NotifySelectionChanged();

    public abstract bool CanPreviewSelectedItem { get; }

    public abstract void PreviewSelectedItem();

    public void ClearSelectedItems(ISelectableViewModel itemToSkip)
    {
        // The loop walks a snapshot, so clearing the flags does not change the sequence being
        // enumerated. Each cleared item calls NotifySelectionChanged through its own setter, and
        // one more call follows after the loop.
        foreach (var item in SelectedItems.Where(item => item != itemToSkip))
            item.IsSelected = false;

        NotifySelectionChanged();
    }

    public abstract void DropSelectedOntoItem(BinItemViewModel item);

    public bool IsFirstSelectedMedia(BinItemViewModel itemToCheck)
    {
        // An empty selection gives false. Otherwise the paths are compared ignoring case, so
        // C:\A.mp4 and c:\a.mp4 count as the first selected media.
        if (SelectedItems.Count == 0)
            return false;

        return itemToCheck.ItemPath.Equals(SelectedItems[0].ItemPath, StringComparison.OrdinalIgnoreCase);
    }

    public abstract void RequestRenameSelection(BinItemViewModel itemToRename, string newText);

    /// <summary>
    /// Each selected item is cast to the base type; the cast always succeeds because TItems is
    /// constrained to BinItemViewModel.
    /// </summary>
    public List<BinItemViewModel> SelectedItemsAsBinViewModels => SelectedItems.ToList().ConvertAll(a => (BinItemViewModel)a);

    public abstract List<string> GetSelectedItemFilePathsForDragAndDrop();

    #endregion ISelectionState Methods
}
