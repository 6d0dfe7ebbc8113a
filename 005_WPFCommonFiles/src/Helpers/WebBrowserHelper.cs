using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Helpers
{
    /// <summary>
    /// Helpers for the embedded web browser.
    /// </summary>
    public static class WebBrowserHelper
    {
        /// <summary>
        /// Reloads the page a WebBrowser shows, when it shows one; written as a coerce-value
        /// callback, so it hands back the value it is given.
        /// </summary>
        public static object CoerceBrowserRefresh(DependencyObject dependencyObject, object baseValue)
        {
            if (dependencyObject is WebBrowser browser && browser.Document != null)
            {
                browser.Refresh();
            }

            return baseValue;
        }
    }
}
