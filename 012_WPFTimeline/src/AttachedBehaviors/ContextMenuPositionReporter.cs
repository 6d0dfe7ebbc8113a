/*
 * Each time a context menu opens, records where the mouse was in the coordinates of the menu's
 * placement target and tells a media view model that the point changed.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel.ViewModelBase;

#endregion //Using Directives

namespace WPFTimeline.AttachedBehaviors
{
    internal class ContextMenuPositionReporter : Microsoft.Xaml.Behaviors.Behavior<ContextMenu>
    {
        #region Private Data

        private ContextMenu _attachedElement;

        #endregion //Private Data

        #region Properties

        public static readonly DependencyProperty PlacementPointProperty
            = DependencyProperty.Register(nameof(PlacementPoint),
                                          typeof(Point),
                                          typeof(ContextMenuPositionReporter),
                                          new PropertyMetadata(default(Point)));

        /// <summary>
        /// The setter is private, so the point only changes when the menu opens; outside code can
        /// only read it.
        /// </summary>
        public Point PlacementPoint
        {
            get => (Point)GetValue(PlacementPointProperty);
            private set => SetValue(PlacementPointProperty, value);
        }

        #endregion //Properties

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.Opened += AttachedElementOpened;
        }

        private void AttachedElementOpened(object sender, RoutedEventArgs e)
        {
            var placementTarget = _attachedElement.PlacementTarget;
            var mousePositionOnContextMenu = _attachedElement.GetRelativeMousePosition();

            // Converts the mouse position from the menu's coordinate space into the placement
            // target's, and sets it before the view model is notified so the new point is already
            // in place.
            PlacementPoint = _attachedElement.TranslatePoint(mousePositionOnContextMenu, placementTarget);

            // Only a MediaViewModelBase data context is notified; any other data context just sees
            // the updated property.
            if (_attachedElement.DataContext is MediaViewModelBase mediaViewModelBase)
                mediaViewModelBase.OnContextMenuPlacementPointChanged();
        }
    }
}
