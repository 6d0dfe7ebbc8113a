/*
 * Keeps the collection of bin items and works out the current selection by scanning each item's
 * IsSelected flag whenever it is asked. Items hold a reference to this container as their
 * ISelectionState and call NotifySelectionChanged on it when their flags change. The actions on
 * the selection are left abstract for concrete bins, and the constructor requires an analytics
 * tracker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonFiles.Analytics;
using WPFCommonViewModel.ViewModel;
using ISelectionState = WPFCamtasia.ViewModel.ISelectionState;

namespace WPFCamtasia.ViewModel
{
    public abstract class BinViewModelBase<TItems> : ViewModelBase, ISelectionState, IViewModelSelectionContainer
        where TItems : BinItemViewModel
    {
        public abstract void AddSelectedToTimeline();
        public abstract void RemoveSelectedItems();
        public abstract void NotifySelectionChanged();
        public abstract bool CanPreviewSelectedItem { get; }
        public abstract void PreviewSelectedItem();
        public abstract void DropSelectedOntoItem(BinItemViewModel item);
        public abstract void RequestRenameSelection(BinItemViewModel itemToRename, string newText);
        public abstract List<string> GetSelectedItemFilePathsForDragAndDrop();

		protected IEditingAnalyticsEventTracker EditingAnalyticsEventTracker
		{
			get;
		}

		/// <summary>
		/// Created once and never replaced; because Items is virtual, a subclass can expose a
		/// different collection instead.
		/// </summary>
		private readonly ObservableCollection<TItems> _items = new ObservableCollection<TItems>();

        protected BinViewModelBase(IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
        {
			EditingAnalyticsEventTracker = editingAnalyticsEventTrackerTracker ?? throw new ArgumentNullException(nameof(editingAnalyticsEventTrackerTracker));
        }

        public virtual ObservableCollection<TItems> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Rebuilt on every access by scanning Items in order, returning a snapshot list that later
        /// selection changes do not alter.
        /// </summary>
        public virtual ReadOnlyCollection<TItems> SelectedItems
        {
            get
            {
                return Items
                    .Where(i => i.IsSelected)
                    .ToList()
                    .AsReadOnly();
            }
        }

        public bool IsSingleItemSelected
        {
            get { return SelectedItems.Count == 1; }
        }

        /// <summary>
        /// The loop runs over a snapshot, so clearing flags does not disturb the enumeration. The
        /// skip test is by reference, and null clears everything. With three items selected and one
        /// skipped, the two cleared items each notify and then the final call notifies again, three
        /// in all.
        /// </summary>
        public void ClearSelectedItems(ISelectableViewModel itemToSkip)
        {
            foreach (var item in SelectedItems.Where(item => item != itemToSkip))
            {
                item.IsSelected = false;
            }

            NotifySelectionChanged();
        }

        /// <summary>
        /// "First" means earliest in Items order. Paths are compared ignoring case, so C:\A.mp4
        /// matches c:\a.mp4; a null ItemPath on itemToCheck throws.
        /// </summary>
        public bool IsFirstSelectedMedia(BinItemViewModel itemToCheck)
        {
            if (SelectedItems.Count == 0)
            {
                return false;
            }

            return itemToCheck.ItemPath.Equals(SelectedItems[0].ItemPath, StringComparison.OrdinalIgnoreCase);
        }

        public List<BinItemViewModel> SelectedItemsAsBinViewModels
        {
            get
            {
                // The cast cannot fail because TItems is constrained to BinItemViewModel.
                return SelectedItems.ToList().ConvertAll(a => (BinItemViewModel)a);
            }
        }
    }
}
