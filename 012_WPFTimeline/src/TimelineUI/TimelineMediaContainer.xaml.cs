/*
 * An ItemsControl that exposes two dependency properties, a track provider and a pixels-per-frame
 * provider, so they can be set or bound from markup. Neither registration supplies metadata, so
 * both default to null and no callback runs when they change. The class itself never reads them.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCommonFiles.Interfaces;
using WPFTimeline.ViewModel.TrackViewModel;

#endregion // Using Directives


namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for TimelineMediaContainer.xaml
    /// </summary>
    public partial class TimelineMediaContainer : ItemsControl
    {
        #region Constructor

        public TimelineMediaContainer()
        {
            InitializeComponent();
        }

        #endregion // Constructor

        #region Observable Properties

        #region TrackProvider

        /// <summary>
        /// CLR wrapper over TrackProviderProperty. WPF bindings and XAML go to the dependency
        /// property directly, so logic added in this getter or setter would be skipped.
        /// </summary>
        public ITrackProvider TrackProvider
        {
            get { return (ITrackProvider)GetValue(TrackProviderProperty); }
            set { SetValue(TrackProviderProperty, value); }
        }

        /// <summary>
        /// The name string must match the CLR property name for XAML and bindings to resolve it.
        /// </summary>
        public static readonly DependencyProperty TrackProviderProperty =
            DependencyProperty.Register(
                "TrackProvider",
                typeof(ITrackProvider),
                typeof(TimelineMediaContainer));

        #endregion TrackProvider

        #region  PixelsPerFrameProvider

        /// <summary>
        /// Like TrackProvider, this is a plain wrapper; extra logic here is bypassed by bindings.
        /// </summary>
        public IPixelsPerFrameProvider PixelsPerFrameProvider
        {
            get { return (IPixelsPerFrameProvider)GetValue(PixelsPerFrameProviderProperty); }
            set { SetValue(PixelsPerFrameProviderProperty, value); }
        }

        /// <summary>
        /// Registered without PropertyMetadata, so there is no default and no change callback.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProviderProperty =
            DependencyProperty.Register(
                "PixelsPerFrameProvider",
                typeof(IPixelsPerFrameProvider),
                typeof(TimelineMediaContainer));

        #endregion PixelsPerFrameProvider

        #endregion // Observable Properties
    }
}
