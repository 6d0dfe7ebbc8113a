/*
 * Code-behind for a timeline media item that waits until the bottom split rectangle's toggler is
 * checked before binding the effect tracks list.
 */
using System.Windows;
using System.Windows.Controls;
using WPFTimeline.TimelineUI.Markers;
using WPFTimeline.TimelineUI.Quizzes;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.TimelineUI
{
    public partial class TimelineMedia
    {
        public TimelineMedia()
        {
            InitializeComponent();
            Loaded += TimelineMediaLoaded;
        }

        #region Private Methods

        private void TimelineMediaLoaded(object sender, RoutedEventArgs e)
        {
            // The handler is attached on Loaded because the named child controls are used here.
            splitRectangleBottom.toggler.Checked += SetEffectTracksDataBinding;
        }

        private void SetEffectTracksDataBinding(object sender, RoutedEventArgs e)
        {
            // The null check means the tracks are bound only on the first check of the toggler;
            // later checks keep the existing ItemsSource.
            if (effectsContainer.effectTracksContainer.ItemsSource == null)
            {
                var vm = MediaVMBase;
                effectsContainer.effectTracksContainer.ItemsSource = vm.MediaEffects.Tracks;
            }
        }
        #endregion
    }
}
