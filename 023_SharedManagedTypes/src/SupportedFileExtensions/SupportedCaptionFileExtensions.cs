using System;
using System.Globalization;
using System.Linq;
using NeverTranslateNS;

namespace SharedManagedTypes.SupportedFileExtensions
{
    /// <summary>
    /// Captions are read and written as SubRip (.srt) and SAMI (.smi, .sami) files. Filters are
    /// "Label (patterns)|patterns" entries joined with '|'; the import filter begins with one entry
    /// that offers every caption kind at once.
    /// </summary>
    public class SupportedCaptionFileExtensions : ISupportedCaptionFileExtensions
    {
        private const string _filterEntryFormat = "{0} ({1})|{1}";

        private static readonly string[] _subRipExtensions = { ".srt" };
        private static readonly string[] _samiExtensions = { ".smi", ".sami" };

        public bool IsExtensionSupported(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return false;

            return _subRipExtensions.Concat(_samiExtensions)
                                    .Contains(extension.ToLower(CultureInfo.InvariantCulture));
        }

        public string BuildSupportedImportFilterString()
        {
            return FilterEntry(NeverTranslateClass.NeverTranslate("Captions"), _subRipExtensions.Concat(_samiExtensions).ToArray())
                   + "|" + BuildSupportedExportFilterString();
        }

        public string BuildSupportedExportFilterString()
        {
            return FilterEntry(NeverTranslateClass.NeverTranslate("SRT"), _subRipExtensions)
                   + "|" + FilterEntry(NeverTranslateClass.NeverTranslate("SAMI"), _samiExtensions);
        }

        private static string FilterEntry(string label, string[] extensions)
        {
            return String.Format(CultureInfo.InvariantCulture, _filterEntryFormat, label,
                                 string.Join(";", extensions.Select(extension => "*" + extension)));
        }
    }
}
