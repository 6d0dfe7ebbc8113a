/*
 * A context menu that raises a CanRepeatMedia change notification on the view model behind its
 * target element each time it opens, so that bindings to that flag re-read it.
 */
using System.Windows.Controls;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for TimelineMediaContextMenu.xaml
    /// </summary>
    public partial class TimelineMediaContextMenu : ContextMenu
    {

        #region Constructor

        public TimelineMediaContextMenu()
        {
            InitializeComponent();
            // Subscribed once per menu instance, so the refresh runs on every opening, not only
            // the first.
            this.Opened += this.TimelineMediaContextMenu_Opened;
        }

        #endregion // Constructor

        #region Event Handlers

        /// <summary>
        /// Reaches the view model through PlacementTarget's DataContext, which is expected to be a
        /// MediaViewModelBase.
        /// </summary>
        private void TimelineMediaContextMenu_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            // Some media items might need to refresh when opened
            (((System.Windows.FrameworkElement)this.PlacementTarget).DataContext as MediaViewModelBase).OnPropertyChanged("CanRepeatMedia");
        }

        #endregion // Event Handlers

    }
}
