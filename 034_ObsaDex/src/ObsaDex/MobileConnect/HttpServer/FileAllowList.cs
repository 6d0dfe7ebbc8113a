namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Accepts the photos, videos and sound recordings a phone makes that the editor can import,
    /// by extension, in any case.
    /// </summary>
    public class FileAllowList : IFileAllowList
    {
        private static readonly HashSet<string> AllowedExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".mp4", ".mov", ".m4a", ".mp3", ".wav"
        };

        /// <summary>
        /// A name without an extension is refused.
        /// </summary>
        public bool IsValid(string fileName)
        {
            return AllowedExtensions.Contains(Path.GetExtension(fileName));
        }
    }
}
