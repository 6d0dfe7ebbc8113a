using Zoom.DataTypes;

namespace Zoom.Helpers
{
    public static class RecordingFileNameHelper
    {
        /// <summary>
        /// The recording type's name with underscores as spaces, followed by the file type.
        /// </summary>
        public static string GetRecordingFileName(RecordingType recordingType, FileType fileType)
        {
            return $"{recordingType.ToString().Replace('_', ' ')} ({fileType})";
        }
    }
}
