/*
 * Lines up the pointer of a PointingSquaredRectangle that sits inside a Popup with the popup's
 * placement target. After the shape loads, the behavior finds its logical Popup ancestor. On each
 * Opened event it measures the popup child's horizontal offset from the target. It then sets
 * PointDistance from that offset, the target's width, the shape's width and half the pointer
 * width. Detaching removes both the Loaded and Opened handlers.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCommonControls;
using WPFCommonControls.CustomShapes;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class CenterPopupPointingSquaredRectanglePointBehavior : Behavior<PointingSquaredRectangle>
    {
        private Popup _parentPopup;

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnLoaded;
            base.OnAttached();
        }

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            _parentPopup = AssociatedObject.FindLogicalAncestor<Popup>();
            if (_parentPopup != null)
            {
                _parentPopup.Opened += OnParentPopupOpened;
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            if (_parentPopup != null)
            {
                _parentPopup.Opened -= OnParentPopupOpened;
            }
            base.OnDetaching();
        }

        private void OnParentPopupOpened(object sender, EventArgs e)
        {
            var popupcoords = _parentPopup.Child.TranslatePoint(new Point(0, 0), _parentPopup.PlacementTarget);
            var belowlistitem = _parentPopup.PlacementTarget as FrameworkElement;
            // Without a FrameworkElement placement target there is no width to work from, so
            // PointDistance keeps its previous value.
            if (belowlistitem == null)
            {
                return;
            }
            var halfpointwidth = AssociatedObject.PointWidth / 2;
            var pointleftoffset = PopupPointingSquaresDistanceCalculator.GetLeftPointOffsetForCenteredOnControl(popupcoords.X, belowlistitem.ActualWidth, AssociatedObject.ActualWidth, halfpointwidth);
            AssociatedObject.PointDistance = pointleftoffset;
        }
    }
}
