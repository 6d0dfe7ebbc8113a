/*
 * A WPF control for a stitched media item on the timeline. It registers an inheritable attached
 * flag, and once loaded it hooks a toggle and a menu item to fill the effect track list on first
 * use. The list is bound lazily, when the user first checks the toggle or clicks the menu item,
 * not when the control is built.
 */
using System.Windows;
using System.Windows.Controls;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for TimelineStitchedMedia.xaml
    /// </summary>
    public partial class TimelineStitchedMedia : WPFTimeline.CustomControls.TimelineMediaViewBase, WPFTimeline.Interfaces.ITimelineRealizedMedia
    {
        /// <summary>
        /// Because the property inherits, descendants read the value set on an ancestor unless they
        /// set their own; the default is false.
        /// </summary>
        public static readonly DependencyProperty StitchedParentIsSelectedProperty =
        DependencyProperty.RegisterAttached(
            "StitchedParentIsSelected",

            typeof(bool), typeof(TimelineStitchedMedia), new FrameworkPropertyMetadata(
                false, FrameworkPropertyMetadataOptions.Inherits));

        public TimelineStitchedMedia()
        {
            InitializeComponent();
            Loaded += TimelineStitchedMediaLoaded;
        }

        private void TimelineStitchedMediaLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // A ContextMenu sits outside the control's visual tree, so sharing this name scope
            // lets named lookups from the menu find elements here.
            NameScope.SetNameScope(ContextMenu, NameScope.GetNameScope(this));
            splitRectangleBottom.toggler.Checked += SetEffectTracksDataBinding;
            EditEffectsMenuItem.Click += SetEffectTracksDataBinding;
        }

        public static bool GetStitchedParentIsSelected(DependencyObject d)
        {
            return (bool)d.GetValue(StitchedParentIsSelectedProperty);
        }

        public static void SetStitchedParentIsSelected(DependencyObject d, bool value)
        {
            d.SetValue(StitchedParentIsSelectedProperty, value);
        }

        /// <summary>
        /// The null check makes this run once: the first toggle check or menu click sets the
        /// source, and later calls do nothing.
        /// </summary>
        private void SetEffectTracksDataBinding(object sender, System.Windows.RoutedEventArgs e)
        {
            //data binding not supported on Collection<> type, so we can't databind from XAML
            //Have to set binding here in code
            if (effectsContainer.effectTracksContainer.ItemsSource == null)
            {
                MediaViewModelBase viewModel = MediaVMBase;
                effectsContainer.effectTracksContainer.ItemsSource = viewModel.MediaEffects.Tracks;
            }
        }
    }
}
