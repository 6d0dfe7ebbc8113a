/*
 * Displays a window for a URI and is handed a Prism event aggregator.
 */
using System;
using Prism.Events;

namespace WPFCommonFiles.License.CompellingOffer
{
    public interface ICompellingOfferWindowDisplayer
    {
        void DisplayWindow(Uri uri, IEventAggregator eventAggregator);
    }
}
