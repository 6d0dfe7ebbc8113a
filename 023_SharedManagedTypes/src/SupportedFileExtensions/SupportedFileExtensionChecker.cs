/*
 * Keeps a table from localized category names to comma-separated wildcard extension lists, seeded
 * with video, image, audio and presentation entries. It answers whether an extension belongs to
 * any category, to the timeline set or to one category. The table is mutable: add and remove calls
 * rewrite a category's string in place, and every later check, and the read-only view given to
 * other code, see the change. Lookups lower-case the extension invariantly and prefix it with an
 * asterisk, so ".MP4" matches "*.mp4".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NeverTranslateNS;
using WPFElementsRes.Properties;

namespace SharedManagedTypes.SupportedFileExtensions
{
    public class SupportedFileExtensionChecker : ISupportedFileExtensionChecker
    {
        /// <summary>
        /// Keys come from resources, so they are the localized display names. Values hold entries
        /// like "*.png" separated by commas without spaces, which the Split(',') lookups below
        /// depend on.
        /// </summary>
        private readonly Dictionary<string, string> _allCategories = new
            Dictionary<string, string>
            {
                {
                    Resources.IDS_Import_Video_Files,
                    "*.trec,*.avi,*.mp4,*.webm,*.mpg,*.mpeg,*.mts,*.m2ts,*.wmv,*.mov,*.json,*.tscshadervid," +
                    "*.assetvid"
                },
                {Resources.IDS_Import_Image_Files, "*.bmp,*.gif,*.jpg,*.jpeg,*.png,*.pdf,*.tif,*.tiff,*.snagx,*.svg"},
                {Resources.IDS_Import_Audio_Files, "*.wav,*.mp3,*.wma,*.m4a"},
                {Resources.IDS_Import_Presentation_Files, "*.ppt,*.pptx"}
            };

        /// <summary>
        /// Returns the live dictionary typed as read-only, so readers see later additions and
        /// removals.
        /// </summary>
        public IReadOnlyDictionary<string, string> SupportedFileTypesByCategory => _allCategories;

        /// <summary>
        /// A null or empty category is ignored. An unknown category is added with the given
        /// extensions joined by commas. A known category gets only the extensions not already among
        /// the comma-separated entries of its string.
        /// </summary>
        public void AddFileExtensionToCollections(string category, params string[] additionalExtensions)
        {
            if (String.IsNullOrEmpty(category)) return;

            if (_allCategories.ContainsKey(category))
            {
                //
                // Append only unmatched additional extensions.
                //
                foreach (string additionalExtension in additionalExtensions)
                {
                    // Membership is an exact match on split entries, so the extension must be
                    // given in the stored "*.ext" form and in the same case to be found.
                    if (!_allCategories[category].Split(',').Contains(additionalExtension))
                    {
                        // An empty string gets no leading comma, e.g. "" plus "*.x" becomes "*.x",
                        // while "*.a" becomes "*.a,*.x".
                        if (!string.IsNullOrEmpty(_allCategories[category]))
                        {
                            _allCategories[category] += NeverTranslateClass.NeverTranslate(",");
                        }
                        _allCategories[category] += additionalExtension;
                    }
                }
            }
            else
            {
                // Duplicates within the passed array are kept here, whereas the known-category
                // branch tests each one against the growing string.
                _allCategories.Add(category, string.Join(NeverTranslateClass.NeverTranslate(","), additionalExtensions));
            }
        }

        public void RemoveFileExtensionFromCollections(string category, params string[] extensions)
        {
            if (String.IsNullOrEmpty(category) || !_allCategories.ContainsKey(category)) return;

            foreach (string extension in extensions)
            {
                // This test matches substrings, e.g. "*.mp" passes for "*.mp4". Remove then finds
                // no exact entry, and the rejoined string stays the same; Remove drops only the
                // first exact match.
                if (_allCategories[category].Contains(extension))
                {
                    List<string> tempCollection = _allCategories[category].Split(',').ToList();
                    tempCollection.Remove(extension);
                    _allCategories[category] = String.Join(NeverTranslateClass.NeverTranslate(","), tempCollection);
                }
            }
        }

        public bool IsExtensionSupported(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return false;

            var extensions = _allCategories.SelectMany(pair => pair.Value.Split(','));

            // E.g. ".PNG" becomes "*.png" and matches the image entry; the extension is expected
            // with its leading dot.
            return extensions.Contains("*" + extension.ToLower(CultureInfo.InvariantCulture));
        }

        public bool IsExtensionSupportedOnTimeline(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return false;

            // Presentation is the only category left out, so categories added later also count for
            // the timeline.
            var extensions = _allCategories
                             .Where(pair => pair.Key != Resources.IDS_Import_Presentation_Files)
                             .SelectMany(pair => pair.Value.Split(','));

            return extensions.Contains("*" + extension.ToLower(CultureInfo.InvariantCulture));
        }

        public bool IsVideoOrImageExtensionSupported(string extension)
        {
            return IsVideoExtensionSupported(extension) || IsImageExtensionSupported(extension);
        }

        public bool IsAudioExtensionSupported(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return false;

            var extensions = GetSupportedAudioExtensions();

            return extensions.Contains("*" + extension.ToLower(CultureInfo.InvariantCulture));
        }

        public bool IsVideoExtensionSupported(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return false;

            var extensions = GetSupportedVideoExtensions();

            return extensions.Contains("*" + extension.ToLower(CultureInfo.InvariantCulture));
        }

        public bool IsImageExtensionSupported(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return false;

            var extensions = GetSupportedImageExtensions();

            return extensions.Contains("*" + extension.ToLower(CultureInfo.InvariantCulture));
        }

        public bool IsPresentationExtensionSupported(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension)) return false;

            var extensions = GetSupportedPresentationExtensions();

            return extensions.Contains("*" + extension.ToLower(CultureInfo.InvariantCulture));
        }

        public bool IsSupportedRecordingExtension(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension))
                return false;

            // Unlike the other checks, this one reads no table. It accepts a bare extension or a
            // whole path ending in ".trec", in any case.
            return extension.EndsWith(".trec", System.StringComparison.InvariantCultureIgnoreCase);
        }

        public IEnumerable<string> GetSupportedImageExtensions()
        {
            // Each Get method filters by resource key and splits at commas, returning a lazy
            // sequence read when enumerated. An empty category string yields one empty entry.
            return _allCategories
                   .Where(c => c.Key == Resources.IDS_Import_Image_Files)
                   .SelectMany(pair => pair.Value.Split(','));
        }

        public IEnumerable<string> GetSupportedVideoExtensions()
        {
            return _allCategories
                   .Where(c => c.Key == Resources.IDS_Import_Video_Files)
                   .SelectMany(pair => pair.Value.Split(','));
        }

        public IEnumerable<string> GetSupportedAudioExtensions()
        {
            return _allCategories
                   .Where(c => c.Key == Resources.IDS_Import_Audio_Files)
                   .SelectMany(pair => pair.Value.Split(','));
        }

        public IEnumerable<string> GetSupportedPresentationExtensions()
        {
            return _allCategories
                   .Where(c => c.Key == Resources.IDS_Import_Presentation_Files)
                   .SelectMany(pair => pair.Value.Split(','));
        }
    }
}
