/*
 * Each time the popup opens, finds the Win32 window hosting its child and adds WS_EX_TRANSPARENT
 * to that window's extended style, so mouse clicks pass through the popup.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using ObsaDex.Win32;

namespace WPFCamtasia.AttachedBehaviors
{
    public class ClickThroughPopupBehavior : Behavior<Popup>
    {
        protected override void OnAttached()
        {
            AssociatedObject.Opened += AssociatedObject_Opened;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= AssociatedObject_Opened;
        }

        private void AssociatedObject_Opened(object sender, System.EventArgs e)
        {
            // The presentation source is null when the child isn't connected to a window yet, and
            // then the style is left alone.
            var hwndSource = (System.Windows.Interop.HwndSource)PresentationSource.FromVisual(AssociatedObject.Child);
            if (hwndSource != null)
                    SetClickThroughStyle(hwndSource.Handle);
        }

        /// <summary>
        /// Set click-through style for a window by its handle
        /// </summary>
        static void SetClickThroughStyle(System.IntPtr hWnd)
        {
#pragma warning disable CA1416 // Validate platform compatibility
            // The current extended style is read and OR-ed, so the styles already set are kept.
            int extendedStyle = User32.GetWindowLong(hWnd, WindowLongIndex.GWL_EXSTYLE);
            User32.SetWindowLong(hWnd, WindowLongIndex.GWL_EXSTYLE, extendedStyle | WindowStylesEX.WS_EX_TRANSPARENT);
#pragma warning restore CA1416 // Validate platform compatibility
        }
    }
}
