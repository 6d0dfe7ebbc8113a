/*
 * Answers whether an extension belongs to a supported category, and lists the supported extensions
 * per category. SupportedFileTypesByCategory has the same category-to-extension-string shape as
 * IImportMediaModule's dictionary, while ExtensionCategoriesFromFeatures is a separate read-only
 * string collection.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.SupportedFileExtensions {
    public interface ISupportedFileExtensionChecker {
        IReadOnlyCollection<string> ExtensionCategoriesFromFeatures { get; }
        IReadOnlyDictionary<string, string> SupportedFileTypesByCategory { get; }
        bool IsExtensionSupported(string extension);
        bool IsVisualExtensionSupported(string extension);
        bool IsVideoExtensionSupported(string extension);
        bool IsAudioExtensionSupported(string extension);
        bool IsImageExtensionSupported(string extension);
        bool IsPresentationExtensionSupported(string extension);

        IEnumerable<string> GetSupportedImageExtensions();
        IEnumerable<string> GetSupportedVideoExtensions();
        IEnumerable<string> GetSupportedAudioExtensions();
        IEnumerable<string> GetSupportedPresentationExtensions();
    }
}
