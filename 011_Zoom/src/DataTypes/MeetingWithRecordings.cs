using System;
using System.Collections.Generic;

namespace Zoom.DataTypes
{
    /// <summary>
    /// A cloud meeting and its recording files.
    /// </summary>
    public class MeetingWithRecordings
    {
        public string Topic { get; set; }

        public string Uuid { get; set; }

        public long Id { get; set; }

        public DateTime StartTime { get; set; }

        public List<Recording> Recordings { get; set; }
    }
}
