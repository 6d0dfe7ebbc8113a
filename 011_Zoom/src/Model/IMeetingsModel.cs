using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zoom.DataTypes;

namespace Zoom.Model
{
    /// <summary>
    /// Describes the behavior of an object that "holds" all of the Zoom meetings and their recordings.
    /// </summary>
    public interface IMeetingsModel
    {
        /// <summary>
        /// Occurs after the model has new meetings, after RefreshMeetings has finished.
        /// </summary>
        event EventHandler<List<MeetingWithRecordings>> MeetingsUpdated;

        /// <summary>
        /// Occurs when the meeting model's retrieval state changes.
        /// </summary>
        event EventHandler<bool> MeetingRetrievalStateChanged;
        
        /// <summary>
        /// Meeting Model's result state.
        /// </summary>
        ResultState ResultState { get; set; }

        /// <summary>
        /// True if retrieving new meetings.
        /// </summary>
        bool IsRetrievingMeetings { get; set; }

        /// <summary>
        /// Gets all the meetings and their recordings that the model has in a read only collection.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<MeetingWithRecordings> GetMeetings();

        /// <summary>
        /// Updates the model with new meetings, added to those it holds (the controller clears it first
        /// and adds each 30-day window's meetings).
        /// </summary>
        /// <param name="meetingsRetrieved">The meetings retrieved used to update the model.</param>
        void UpdateWithNewMeetings(List<MeetingWithRecordings> meetingsRetrieved);
        
        /// <summary>
        /// Clears all meetings from the model.
        /// </summary>
        void ClearMeetings();
    }
}
