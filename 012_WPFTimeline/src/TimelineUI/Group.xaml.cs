/*
 * Code-behind for a timeline group view that waits to bind its effect track list until effects are
 * requested, either from the Edit Effects menu item or from the bottom split rectangle's toggler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCommonControls;
using WPFCommonFiles;
using WPFCommonFiles.CustomControls;
using WPFTimeline.CustomControls;
using WPFTimeline.Media;
using WPFTimeline.TimelineUI.Markers;
using WPFTimeline.TimelineUI.Quizzes;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.TimelineUI
{
    public partial class TimelineGroup : TimelineMediaViewBase
    {
        public TimelineGroup()
        {
            InitializeComponent();
            // A context menu sits outside the element's visual tree, so it gets this control's
            // name scope to resolve names.
            NameScope.SetNameScope(PART_ContextMenu, NameScope.GetNameScope(this));

            EditEffectsMenuItem.Click += SetEffectTracksDataBinding;
            splitRectangleBottom.toggler.Checked += SetEffectTracksDataBinding;

        }

        #region Methods

        private void SetEffectTracksDataBinding(object sender, RoutedEventArgs e)
        {
            // Set the item source on the media effects container if it hasn't been done yet.
            if (this.effectsContainer.effectTracksContainer.ItemsSource == null){
                var mediaVMBase = this.MediaVMBase;
                this.effectsContainer.effectTracksContainer.ItemsSource = mediaVMBase.MediaEffects.Tracks;
            }

        }


        #endregion



    }
}
