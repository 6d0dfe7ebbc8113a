/*
 * Declares how callers get filter strings for open-file dialogs. One overload covers every
 * supported type, another covers only the chosen categories, and four each cover one kind of
 * media. Every method takes the "*.ext" patterns to leave out.
 */
using System.Collections.Generic;

namespace SharedManagedTypes.SupportedFileExtensions
{
    /// <summary>
    /// Builds open-file dialog filter strings, leaving out the given "*.ext" exceptions.
    /// </summary>
    public interface ISupportedFileExtensionFilterBuilder
    {
        string BuildFileExtensionFilter(IEnumerable<string> exceptions);
        string BuildFileExtensionFilter(SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories selectedCategories,
                                        IEnumerable<string> exceptions);
        string BuildImageFilterExtensions(IEnumerable<string> exceptions);
        string BuildVideoFilterExtensions(IEnumerable<string> exceptions);
        string BuildAudioFilterExtensions(IEnumerable<string> exceptions);
        string BuildPresentationFilterExtensions(IEnumerable<string> exceptions);
    }
}
