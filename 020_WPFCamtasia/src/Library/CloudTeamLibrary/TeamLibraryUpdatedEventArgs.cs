using System;

namespace WPFCamtasia.Library.CloudTeamLibrary
{
    /// <summary>
    /// The event args passed back to the view on team library events (update, delete)
    /// </summary>
    public class TeamLibraryUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Tells the view whether the Team Libraries branch was cleared or fully rebuilt.
        /// </summary>
        public TeamLibraryUpdateType UpdateType { get; set; }
    }
}
