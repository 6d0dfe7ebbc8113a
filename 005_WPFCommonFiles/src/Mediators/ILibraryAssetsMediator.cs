/*
 * Offers a request method for adding the selected timeline media to the library, together with a
 * matching Requested event.
 */
using System;

namespace WPFCommonFiles.Mediators
{
    public interface ILibraryAssetsMediator
    {
        void AddSelectedMediaOnTimelineToLibrary();

        event EventHandler AddSelectedMediaOnTimelineToLibraryRequested;
    }
}
