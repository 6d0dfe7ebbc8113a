using System.Collections.Generic;

namespace SharedManagedTypes.SupportedFileExtensions
{
    /// <summary>
    /// Answers whether a file extension can be imported, overall or per media category. Extensions
    /// are passed with their dot, e.g. ".mp4".
    /// </summary>
    public interface ISupportedFileExtensionChecker
    {
        /// <summary>
        /// Category label to comma-joined "*.ext" patterns.
        /// </summary>
        IReadOnlyDictionary<string, string> SupportedFileTypesByCategory { get; }

        bool IsExtensionSupported(string extension);
        bool IsExtensionSupportedOnTimeline(string extension);
        bool IsVideoOrImageExtensionSupported(string extension);
        bool IsAudioExtensionSupported(string extension);
        bool IsVideoExtensionSupported(string extension);
        bool IsImageExtensionSupported(string extension);
        bool IsPresentationExtensionSupported(string extension);
        bool IsSupportedRecordingExtension(string extension);

        IEnumerable<string> GetSupportedImageExtensions();
        IEnumerable<string> GetSupportedVideoExtensions();
        IEnumerable<string> GetSupportedAudioExtensions();
    }
}
