/*
 * List view of media bin items that scrolls to items on its view model's RequestScrollIntoView
 * requests and switches display mode through IMultiView. ChangeView stores the key as CurrentView,
 * then sets Tag to a number for each type. For example, Image gives Tag 4, and a value matching no
 * case leaves Tag as it was.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.UI;
using ItemsControl = System.Windows.Controls.ItemsControl;

namespace WPFCamtasia.MediaBin.Views
{
    public partial class MediaBinThumbnailView : ListView, IMultiView
    {
        public static readonly DependencyProperty CurrentViewProperty = DependencyProperty.Register("CurrentView", typeof (MediaBinViewType), typeof (MediaBinThumbnailView));

        public MediaBinViewType CurrentView
        {
            get => (MediaBinViewType)GetValue(CurrentViewProperty);
            set => SetValue(CurrentViewProperty, value);
        }

        public MediaBinThumbnailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscriptions move with the data context, so only the current view model's requests
        /// scroll this list, and the old one is detached first.
        /// </summary>
        private void LayoutRoot_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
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
            // The item is looked up among this list's own containers, with a layout pass forced if
            // needed.
            ItemScroll.BringIntoViewFromContainer(this, e.Item);
        }

        #region IMultiView Members

        public void ChangeView(object key)
        {
            CurrentView = (MediaBinViewType) key;
            switch (CurrentView)
            {
                case MediaBinViewType.Audio:
                    Tag = 6;
                    break;
                case MediaBinViewType.Image:
                    Tag = 4;
                    break;
                case MediaBinViewType.Video:
                    Tag = 2;
                    break;
                case MediaBinViewType.Default:
                    Tag = 1;
                    break;
            }
        }

        #endregion
    }
}
