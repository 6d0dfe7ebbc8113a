/*
 * Items control for a group's tracks. Its code-behind copies each loaded track container's name
 * scope onto that container's context menu.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using WPFTimeline.ViewModel;
using WPFTimeline.CustomControls;
using TimelineUI = WPFTimeline.TimelineUI;


namespace WPFTimeline.TimelineUI
{
    public partial class TimelineGroupTracksContainer : ItemsControl
    {
        #region Constructors

        public TimelineGroupTracksContainer() : base() { InitializeComponent(); }

        #endregion

        #region EventHandlers

        private void OnTrackLoaded(object sender, RoutedEventArgs e)
        {            
            FrameworkElement trackContainer = sender as FrameworkElement;
            // A sender that is not a FrameworkElement is ignored. The context menu lies outside
            // the visual tree, so sharing the name scope lets names inside it resolve.
            if(trackContainer == null) return;

            INameScope nameScope = NameScope.GetNameScope(trackContainer);
            NameScope.SetNameScope(trackContainer.ContextMenu, nameScope);
        }

        #endregion
    }
}
