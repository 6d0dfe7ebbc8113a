/*
 * Creates a CompellingOfferWindow for the address and shows it with ShowDialog, so DisplayWindow
 * returns only after that window closes.
 */
using Prism.Events;
using System;
using WPFCommonFiles.Web;

namespace WPFCommonFiles.License.CompellingOffer
{
    public class CompellingOfferWindowDisplayer : ICompellingOfferWindowDisplayer
    {
        public void DisplayWindow(Uri uri, IEventAggregator eventAggregator)
        {
            var compellingOfferWindow = new CompellingOfferWindow(uri, eventAggregator);
            compellingOfferWindow.ShowDialog();
        }
    }
}
