/*
 * Listens for non-client hit-test messages and marks one handled when its coordinate cannot fit in
 * 32 bits.
 */
using System;
using System.Windows;
using WPFCommonFiles;
using UIElementsAutomationIDs = SharedManagedTypes.UIElementsAutomationIDs;

namespace WPFCamtasia.MessageHook
{
    public class HorizontalScrollHook
    {
        public HorizontalScrollHook(IEventManager eventManager)
        {
            eventManager.NonClientHitTest += OnNonClientHitTest;
        }

        private void OnNonClientHitTest(object sender, NonClientHitTestArgs e)
        {
            try
            {
                // In a 64-bit process, ToInt32 throws OverflowException when the value is outside
                // the int range.
                e.Coordinate.ToInt32();
            }
            catch(OverflowException)
            {
                e.Handled = true;
            }
        }
    }
}
