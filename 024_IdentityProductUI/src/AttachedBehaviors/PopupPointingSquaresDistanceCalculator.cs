using WPFCommonControls.ExtensionMethods;

namespace Identity.Product.UI.AttachedBehaviors
{
    // This class contains methods for calculating the distance of squares from
    // the top left of a Popup, in order to make them appear to be pointing to
    // the control that has opened the Popup.
    // This distance is relative to the location of the element that has triggered
    // the Popup opening.
    public static class PopupPointingSquaresDistanceCalculator
    {
        /// <summary>
        /// Result is clamped so the pointer square stays fully inside the popup: from 0 to
        /// popupWidth minus the pointer width.
        /// </summary>
        public static double GetLeftPointOffsetForCenteredOnControl(double relativeX, double elementWidth, double popupWidth, double pointerHalfWidth)
        {
            // Start half way across the popup, then subtract the element's center x coordinate.
            // Position we've got is giving us the middle of pointer square, subtract its half width to get its left border position
            return (-1 * relativeX + (elementWidth / 2) - pointerHalfWidth).Clamp(0, popupWidth - (2 * pointerHalfWidth));
        }
    }
}
