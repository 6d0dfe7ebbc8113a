/*
 * Data-grid view of media bin items that scrolls an item into view whenever the view model in its
 * data context raises RequestScrollIntoView. On each data-context change it moves the subscription
 * from the old view model to the new one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFCamtasia.MediaBin.Views
{
    public partial class MediaBinDetailsView : DataGrid
    {
        public MediaBinDetailsView()
        {
            InitializeComponent();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter is swallowed here, so the grid's default Enter handling doesn't run.
            if (e.Key != Key.Enter)
            {
                base.OnKeyDown(e);
            }
        }

        private void ListViewItemsContainer_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                ((MediaBinViewModel)e.OldValue).RequestScrollIntoView -= OnRequestScrollIntoView;
            }

            if (e.NewValue != null)
            {
                ((MediaBinViewModel)e.NewValue).RequestScrollIntoView += OnRequestScrollIntoView;
            }
        }

        private void OnRequestScrollIntoView(object sender, RequestScrollIntoViewArgs e)
        {
            ItemScroll.BringIntoViewFromContainer(this, e.Item);
        }
    }
}
