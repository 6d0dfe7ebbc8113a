/*
 * Keeps the pointer of a PointingSquaredRectangle aimed at the control that its enclosing Popup is
 * placed against. The Popup is found on Loaded, and its Opened event recalculates PointDistance
 * each time the popup opens. Detaching unhooks both handlers.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.CustomShapes;
using WPFCommonControls.ExtensionMethods;

namespace Identity.Product.UI.AttachedBehaviors;

public class CenterPopupPointingSquaredRectanglePointBehavior : Behavior<PointingSquaredRectangle>
{
    private System.Windows.Controls.Primitives.Popup _parentPopup = null!;

    protected override void OnAttached()
    {
        AssociatedObject.Loaded += OnLoaded;
        base.OnAttached();
    }

    private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
        // With no Popup ancestor the field stays null and no Opened handler is attached, so
        // PointDistance is never adjusted. OnDetaching's null check depends on this.
        _parentPopup = AssociatedObject.FindLogicalAncestor<System.Windows.Controls.Primitives.Popup>();
        if (_parentPopup is null)
            return;

        _parentPopup.Opened += OnParentPopupOpened;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.Loaded -= OnLoaded;
        if (_parentPopup is not null)
            _parentPopup.Opened -= OnParentPopupOpened;

        base.OnDetaching();
    }

    private void OnParentPopupOpened(object sender, EventArgs e)
    {
        //translate the 0,0 upper left point of the popup child to it's placement target  (i.e. where the popup is going to land on the screen)
        var translatedPopupPoint = _parentPopup.Child.TranslatePoint(new Point(0, 0), _parentPopup.PlacementTarget);

        // The translated point is the popup content's top-left corner in placement-target
        // coordinates. Without a FrameworkElement target there is no width to centre on, so
        // PointDistance is left unchanged.
        if (_parentPopup.PlacementTarget is not FrameworkElement placementTarget)
            return;

        // The calculator takes half the pointer width, so a PointWidth of 20 passes 10.
        var halfPointWidth = AssociatedObject.PointWidth / 2;
        AssociatedObject.PointDistance = PopupPointingSquaresDistanceCalculator
            .GetLeftPointOffsetForCenteredOnControl(
            relativeX: translatedPopupPoint.X,
            elementWidth: placementTarget.ActualWidth,
            popupWidth: AssociatedObject.ActualWidth,
            pointerHalfWidth: halfPointWidth);
    }
}
