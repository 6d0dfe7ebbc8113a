/*
 * Computes the horizontal offset of a popup's pointer so it aims at a control's center, kept
 * inside the popup.
 */
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonFiles.AttachedBehaviors
{
   public static class PopupPointingSquaresDistanceCalculator
   {
      public static double GetLeftPointOffsetForCenteredOnControl(double relativeX, double elementWidth, double popupWidth, double pointerHalfWidth)
      {
         // Example: relativeX 20, elementWidth 100, pointerHalfWidth 5, popupWidth 200 gives
         // -20+50-5 = 25, inside the range 0 to 190.
         return (-1 * relativeX + elementWidth / 2 - pointerHalfWidth).Clamp<double>(0, popupWidth - (2 * pointerHalfWidth));
      }
   }
}
