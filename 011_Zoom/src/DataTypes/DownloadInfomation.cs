namespace Zoom.DataTypes
{
    /// <summary>
    /// One recording file to download: where it comes from and the file name it is saved under.
    /// </summary>
    public class DownloadInfomation
    {
        public string FileId { get; set; }

        public string DownloadURL { get; set; }

        public string FileNameNoPath { get; set; }

        /// <summary>
        /// The recording's type, which names the file to the host.
        /// </summary>
        public RecordingType RecordingType { get; set; }

        /// <summary>
        /// Where the file was saved; null until it downloaded successfully.
        /// </summary>
        public string FilePath { get; set; }
    }
}
