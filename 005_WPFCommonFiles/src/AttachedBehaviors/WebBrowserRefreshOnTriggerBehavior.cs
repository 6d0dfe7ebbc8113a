using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class WebBrowserRefreshOnTriggerBehavior : Behavior<WebBrowser>
    {
        private IWebBrowserRefreshTrigger _webBrowserRefreshTrigger
        {
            get
            {
                // Read each time from the current DataContext, so if the DataContext changes after
                // attaching, the handler is removed from the new object rather than the one it was
                // added to.
                return AssociatedObject.DataContext as IWebBrowserRefreshTrigger;
            }
        }

        protected override void OnAttached()
        {
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
            // Subscribes only once, at attach time; if the DataContext is not yet an
            // IWebBrowserRefreshTrigger then, refreshes are never received.
            SubscribeToRefreshTrigger();
        }

        protected override void OnDetaching()
        {
            UnSubscribeFromRefreshTrigger();
        }

        /// <summary>
        /// Unsubscribing on Unload keeps the trigger from holding the browser alive, but a later
        /// reload does not subscribe again.
        /// </summary>
        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            UnSubscribeFromRefreshTrigger();
        }

        private void SubscribeToRefreshTrigger()
        {
            if (_webBrowserRefreshTrigger != null)
            {
                _webBrowserRefreshTrigger.TriggerRefresh += ForceRefresh;
            }
        }

        private void UnSubscribeFromRefreshTrigger()
        {
            if (_webBrowserRefreshTrigger != null)
            {
                _webBrowserRefreshTrigger.TriggerRefresh -= ForceRefresh; ;
            }
        }
        
        private void ForceRefresh(object sender, EventArgs e)
        {
            WebBrowserHelper.CoerceBrowserRefresh(AssociatedObject, null);
        }
    }
}
