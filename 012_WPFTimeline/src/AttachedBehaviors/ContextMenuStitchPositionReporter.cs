/*
 * Finds the stitch nearest to where a context menu was opened on stitched media and publishes it
 * through StitchNearContextMenu. On Opened, the mouse X is translated into the placement target's
 * coordinates, converted to a frame and searched with a frame tolerance. Closed clears the result,
 * so it never outlives the menu.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

#endregion //Using Directives

namespace WPFTimeline.AttachedBehaviors
{
    internal class ContextMenuStitchPositionReporter : Microsoft.Xaml.Behaviors.Behavior<ContextMenu>
    {
        /// <summary>
        /// Hit tolerance in pixels; it is converted by the same provider as the mouse position, so
        /// tolerance and position share units.
        /// </summary>
        private const double PixelBufferForStitchHitTesting = 10;

        #region Private Data

        private ContextMenu _attachedElement;

        #endregion //Private Data

        #region Properties

        public static readonly DependencyProperty StitchNearContextMenuProperty
            = DependencyProperty.Register(nameof(StitchNearContextMenu),
                                          typeof(StitchViewModel),
                                          typeof(ContextMenuStitchPositionReporter),
                                          new PropertyMetadata(null));

        public StitchViewModel StitchNearContextMenu
        {
            get => (StitchViewModel)GetValue(StitchNearContextMenuProperty);
            set => SetValue(StitchNearContextMenuProperty, value);
        }

        #endregion //Properties

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.Opened += AttachedElementOpened;
            _attachedElement.Closed += AttachedElementClosed;
        }

        private void AttachedElementOpened(object sender, RoutedEventArgs e)
        {
            // Cleared first, so a menu opened on other media, or a search that returns null, never
            // keeps a stitch from an earlier opening.
            StitchNearContextMenu = null;

            // only stitched media look for a stitch near the context menu
            if (_attachedElement.DataContext is StitchedMediaViewModel gesturesStitchedMedia)
            {
                var mousePositionOnContextMenu = _attachedElement.GetRelativeMousePosition();
                var placementTarget = _attachedElement.PlacementTarget;
                var x = _attachedElement.TranslatePoint(mousePositionOnContextMenu, placementTarget).X;
                var stitchedMediaFrame = gesturesStitchedMedia.PixelsPerFrameProvider.PixelsToFrames(x);

                var buffer = gesturesStitchedMedia.PixelsPerFrameProvider.PixelsToFrames(PixelBufferForStitchHitTesting);
                // StitchNearFrame receives the frame under the mouse and the tolerance in frames;
                // its result, null or not, becomes the published stitch.
                StitchNearContextMenu = gesturesStitchedMedia.StitchNearFrame(stitchedMediaFrame, buffer);
            }

            // Notification runs for any MediaViewModelBase data context, including when the
            // property was just cleared.
            if (_attachedElement.DataContext is MediaViewModelBase mediaViewModelBase)
                mediaViewModelBase.OnStitchNearContextMenuChanged();
        }

        private void AttachedElementClosed(object sender, RoutedEventArgs e) => StitchNearContextMenu = null;
    }
}
