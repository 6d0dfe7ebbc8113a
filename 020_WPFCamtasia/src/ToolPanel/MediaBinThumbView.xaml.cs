/*
 * Keeps the thumbnail list sorted to match the sort settings of a MediaBinViewModel set as
 * DataContext. On each DataContext change the handler unsubscribes from the old view model's
 * SortChanged. If the new context is a view model, it sorts once and subscribes, so later
 * SortChanged events rebuild the sort. Each rebuild clears the sort descriptions and adds one for
 * every sort setting that is non-null, casting that setting to ListSortDirection.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WPFCamtasia.OldMediaBin;


namespace WPFCamtasia.ToolPanel
{
    /// <summary>
    /// Interaction logic for MediaBinThumbView.xaml
    /// </summary>
    public partial class MediaBinThumbView
    {
        public MediaBinThumbView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void Initialize()
        {
            SortView();
            // This subscription is added on every DataContext change and removed from the
            // previous view model when the DataContext changes again.
            MediaBinVM.SortChanged += OnSortChanged;
        }


        private void SortView()
        {
            // Clearing first makes each rebuild replace the earlier descriptions rather than stack
            // onto them.
            ThumbViewItemsContainer.Items.SortDescriptions.Clear();
            // The order of these additions sets precedence: name is the first key, then type,
            // duration, size, dimensions and added position, counting only non-null settings.
            if (MediaBinVM.SortName != null) { ThumbViewItemsContainer.Items.SortDescriptions.Add(new SortDescription("ItemName", (ListSortDirection)MediaBinVM.SortName)); }
            if (MediaBinVM.SortMediaType != null) { ThumbViewItemsContainer.Items.SortDescriptions.Add(new SortDescription("ItemType", (ListSortDirection)MediaBinVM.SortMediaType)); }
            if (MediaBinVM.SortDuration != null) { ThumbViewItemsContainer.Items.SortDescriptions.Add(new SortDescription("ItemDuration", (ListSortDirection)MediaBinVM.SortDuration)); }
            if (MediaBinVM.SortSize != null) { ThumbViewItemsContainer.Items.SortDescriptions.Add(new SortDescription("ItemSize", (ListSortDirection)MediaBinVM.SortSize)); }
            if (MediaBinVM.SortDimensions != null) { ThumbViewItemsContainer.Items.SortDescriptions.Add(new SortDescription("ItemDimensions", (ListSortDirection)MediaBinVM.SortDimensions)); }
            if (MediaBinVM.SortRecent != null) { ThumbViewItemsContainer.Items.SortDescriptions.Add(new SortDescription("AddedPosition", (ListSortDirection)MediaBinVM.SortRecent)); }
        }

        private MediaBinViewModel MediaBinVM
        {
            get
            {
                // Null when the DataContext is not a MediaBinViewModel; the sort is then skipped.
                return DataContext as MediaBinViewModel;
            }
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Detaching from the replaced view model stops it from re-sorting this view after it
            // is gone.
            if (e.OldValue is MediaBinViewModel oldVM) { oldVM.SortChanged -= OnSortChanged; }
            // When the new context is not a view model, the previous sort descriptions stay in
            // place.
            if (MediaBinVM == null) { return; }
            Initialize();
        }

        private void OnSortChanged(object sender, EventArgs e)
        {
            SortView();
        }

    }

}
