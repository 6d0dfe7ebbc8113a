/*
 * Relays a request to add the timeline's selected media to the library to any subscriber. With no
 * subscriber the call does nothing.
 */
using System;

namespace WPFCommonFiles.Mediators
{
    public class LibraryAssetsMediator : ILibraryAssetsMediator
    {
        public event EventHandler AddSelectedMediaOnTimelineToLibraryRequested;

        public void AddSelectedMediaOnTimelineToLibrary()
        {
            AddSelectedMediaOnTimelineToLibraryRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
