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
                // Read each time from the current DataContext; the trigger actually subscribed to
                // is kept separately so it can be unsubscribed after the DataContext changes.
                return AssociatedObject.DataContext as IWebBrowserRefreshTrigger;
            }
        }

        private IWebBrowserRefreshTrigger _subscribedRefreshTrigger;

        protected override void OnAttached()
        {
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.DataContextChanged += AssociatedObject_DataContextChanged;
            // Subscribes now, and again whenever the DataContext changes or the browser is loaded.
            SubscribeToRefreshTrigger();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            AssociatedObject.DataContextChanged -= AssociatedObject_DataContextChanged;
            UnSubscribeFromRefreshTrigger();
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            SubscribeToRefreshTrigger();
        }

        private void AssociatedObject_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SubscribeToRefreshTrigger();
        }

        /// <summary>
        /// Unsubscribing on Unload keeps the trigger from holding the browser alive; a later
        /// reload subscribes again.
        /// </summary>
        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            UnSubscribeFromRefreshTrigger();
        }

        private void SubscribeToRefreshTrigger()
        {
            UnSubscribeFromRefreshTrigger();
            _subscribedRefreshTrigger = _webBrowserRefreshTrigger;
            if (_subscribedRefreshTrigger != null)
            {
                _subscribedRefreshTrigger.TriggerRefresh += ForceRefresh;
            }
        }

        private void UnSubscribeFromRefreshTrigger()
        {
            if (_subscribedRefreshTrigger != null)
            {
                _subscribedRefreshTrigger.TriggerRefresh -= ForceRefresh; ;
                _subscribedRefreshTrigger = null;
            }
        }
        
        private void ForceRefresh(object sender, EventArgs e)
        {
            WebBrowserHelper.CoerceBrowserRefresh(AssociatedObject, null);
        }
    }
}
