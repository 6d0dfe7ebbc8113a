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
        /// Where the file was saved; null until it downloaded successfully.
        /// </summary>
        public string FilePath { get; set; }
    }
}
