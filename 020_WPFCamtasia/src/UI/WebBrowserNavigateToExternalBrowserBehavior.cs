/*
 * Attached behavior for a WPF WebBrowser that checks each navigation before it happens. A static
 * rule class decides whether the navigation stays in the control or is cancelled and handed to the
 * system's default browser. Navigation stays in place for the first load, for pages served from a
 * /redirect.asp path, and for destinations in the bindable whitelist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Navigation;

namespace WPFCamtasia.UI
{
    public class WebBrowserNavigateToExternalBrowserBehavior : Behavior<WebBrowser>
    {
        public static readonly DependencyProperty WhitelistedUrlsProperty = DependencyProperty.Register("WhitelistedUrls", typeof(ObservableCollection<Uri>), typeof(WebBrowserNavigateToExternalBrowserBehavior), new PropertyMetadata(null));
        public ObservableCollection<Uri> WhitelistedUrls
        {
            get => (ObservableCollection<Uri>)GetValue(WhitelistedUrlsProperty);
            set => SetValue(WhitelistedUrlsProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.Navigating += AssociatedObject_Navigating;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Navigating -= AssociatedObject_Navigating;
        }

        private void AssociatedObject_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            var currentUri = AssociatedObject.Source;
            var destinationUri = e.Uri;

            // WhitelistedUrls defaults to null; a null value is passed on as null, and the
            // whitelist check is then skipped.
            if (!WebBrowserNavigateToExternalBrowserLogic.ShouldNavigateExternally(currentUri, destinationUri, WhitelistedUrls?.ToList()))
                return;

            // The navigation is cancelled for every external destination, but only absolute http
            // or https URIs are then opened through the shell; other schemes are simply dropped.
            e.Cancel = true;
            if (IsWebUri(destinationUri))
                Process.Start(new ProcessStartInfo(destinationUri.AbsoluteUri) { UseShellExecute = true });
        }

        private static bool IsWebUri(Uri uri)
        {
            return uri != null && uri.IsAbsoluteUri &&
                   (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }

    internal class WebBrowserNavigateToExternalBrowserLogic
    {
        public static bool ShouldNavigateExternally(Uri currentUri, Uri destinationUri, List<Uri> whitelist)
        {
            if (currentUri == null)
                return false;

            // IndexOf equal to zero means the current path starts with /redirect.asp, so any link
            // followed from such a page stays inside the control.
            if (currentUri?.AbsolutePath.IndexOf(NeverTranslateNS.NeverTranslateClass.NeverTranslate("/redirect.asp")) == 0)
                return false;

            if (whitelist != null && whitelist.Contains(destinationUri))
                return false;

            return true;
        }
    }
}
