using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.TrackViewModel;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for TimelineTracksContainer.xaml
    /// </summary>
    public partial class TimelineTracksContainer : ItemsControl
    {
        #region Constructor

        /// <summary>
        /// Item control hosting the timeline's tracks; track, viewport and playhead sources come in
        /// through the dependency properties below.
        /// </summary>
        public TimelineTracksContainer()
        {
            InitializeComponent();
        }

        #endregion // Constructor

        #region Observable Properties

        #region TrackProvider

        public ITrackProvider TrackProvider
        {
            get { return (ITrackProvider)GetValue(TrackProviderProperty); }
            set { SetValue(TrackProviderProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the value stays null until a binding sets it.
        /// </summary>
        public static readonly DependencyProperty TrackProviderProperty =
            DependencyProperty.Register(
                "TrackProvider",
                typeof(ITrackProvider),
                typeof(TimelineTracksContainer));

        #endregion //TrackProvider

        #region ViewportInfoProvider

        public IViewportInfoProvider ViewportInfoProvider
        {
            get { return (IViewportInfoProvider)GetValue(ViewportInfoProviderProperty); }
            set { SetValue(ViewportInfoProviderProperty, value); }
        }

        /// <summary>
        /// Same registration pattern as TrackProvider: null default and no change callback.
        /// </summary>
        public static readonly DependencyProperty ViewportInfoProviderProperty =
            DependencyProperty.Register(
                "ViewportInfoProvider",
                typeof(IViewportInfoProvider),
                typeof(TimelineTracksContainer));

        #endregion //ViewportInfoProvider

        #region PlayheadViewModel

        public IPlayheadViewModel PlayheadViewModel
        {
            get { return (IPlayheadViewModel)GetValue(PlayheadViewModelProperty); }
            set { SetValue(PlayheadViewModelProperty, value); }
        }

        /// <summary>
        /// Null by default; consumers of the playhead view model must bind it before use.
        /// </summary>
        public static readonly DependencyProperty PlayheadViewModelProperty =
            DependencyProperty.Register(
                "PlayheadViewModel",
                typeof(IPlayheadViewModel),
                typeof(TimelineTracksContainer));

        #endregion //PlayheadViewModel 

        #endregion // Observable Properties

        //If the context menu contains a data template, it needs to have the namescope of the
        //item that has been selected to correctly annotate the color. This ensures the 
        //context menu has the correct namescope (of the track that was right clicked).
        private void OnTrackLoaded(object sender, RoutedEventArgs e)
        {
            // Handlers that are not attached to a FrameworkElement are ignored.
            var selectedTrack = sender as FrameworkElement;
            if (selectedTrack == null) return;

            //Add the track's scope to contextmenu's scope
            var selectedTrackScope = NameScope.GetNameScope(selectedTrack);
            // A context menu is not part of the track's visual tree, so it does not inherit the
            // track's name scope. Copying the scope here lets element names used in the menu's
            // data template resolve. A track without a ContextMenu reaches SetNameScope with null.
            NameScope.SetNameScope(selectedTrack.ContextMenu, selectedTrackScope);
        }
    }
}
