/*
 * Modal window that shows a web page at the given address. It closes itself on a connection
 * failure, on missing content, on a close request from the page, or whenever
 * WebViewNewWindowRequested is published on the aggregator.
 */
using Prism.Events;
using System;
using System.Windows;
using WPFCommonFiles.Web;

namespace WPFCommonFiles.License.CompellingOffer
{
    public partial class CompellingOfferWindow : Window, IWebViewEventListener
    {
        public IEventAggregator EventAggregator { get; }

        public CompellingOfferWindow(Uri uri, IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            InitializeComponent();

            CompellingOfferWebView.Source = uri;
            // The event payload is ignored; any publish of this event closes the window instead of
            // opening another one.
            eventAggregator.GetEvent<WebViewNewWindowRequested>().Subscribe((_) =>
            {
                Close();
            });
        }

        public void ConnectionFailed()
        {
            Close();
        }

        public void ContentNotFound()
        {
            Close();
        }

        public void WindowCloseRequested()
        {
            Close();
        }
    }
}
