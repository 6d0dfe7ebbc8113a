/*
 * Accumulates retrieved meetings across calls and announces each change. UpdateWithNewMeetings
 * appends and sends listeners only the new batch, so listeners must add it rather than replace
 * their list. ClearMeetings sends an empty list instead. The retrieval flag raises its event on
 * every set, even when the value does not change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zoom.DataTypes;

namespace Zoom.Model
{
    /// <summary>
    /// Holds the meetings the controller retrieved, each window's meetings added after the earlier
    /// ones; clearing tells of an empty model through <see cref="MeetingsUpdated"/>.
    /// </summary>
    public class MeetingsModel : IMeetingsModel
    {
        private readonly List<MeetingWithRecordings> _meetings = new List<MeetingWithRecordings>();
        private bool _isRetrievingMeetings;

        public event EventHandler<List<MeetingWithRecordings>> MeetingsUpdated;

        public event EventHandler<bool> MeetingRetrievalStateChanged;

        public ResultState ResultState { get; set; }

        public bool IsRetrievingMeetings
        {
            get => _isRetrievingMeetings;
            set
            {
                _isRetrievingMeetings = value;
                MeetingRetrievalStateChanged?.Invoke(this, value);
            }
        }

        public ReadOnlyCollection<MeetingWithRecordings> GetMeetings()
        {
            // A read-only view over the live list, so it shows later additions and clears.
            return _meetings.AsReadOnly();
        }

        public void UpdateWithNewMeetings(List<MeetingWithRecordings> meetingsRetrieved)
        {
            _meetings.AddRange(meetingsRetrieved);
            MeetingsUpdated?.Invoke(this, meetingsRetrieved);
        }

        public void ClearMeetings()
        {
            _meetings.Clear();
            MeetingsUpdated?.Invoke(this, new List<MeetingWithRecordings>());
        }
    }
}
