/*
 * Plain settable data for one recording file, with no behavior of its own. Unlike the JSON type,
 * its size and end time are not nullable.
 */
using System;

namespace Zoom.DataTypes
{
    /// <summary>
    /// One recording file of a meeting.
    /// </summary>
    public class Recording
    {
        public string FileId { get; set; }

        public long FileSize { get; set; }

        public DateTime RecordingStart { get; set; }

        public DateTime RecordingEnd { get; set; }

        public RecordingType RecordingType { get; set; }

        public string FileExtension { get; set; }

        public FileType FileType { get; set; }

        public string DownloadURL { get; set; }

        public string Status { get; set; }
    }
}
