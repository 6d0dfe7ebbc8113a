/*
 * Builds open-file-dialog filter strings of the form "Label (*.a,*.b)|*.a;*.b", joining entries
 * with '|', from the category table of an injected extension checker. When several categories are
 * requested, a combined "all media" entry comes first. It is followed by one entry per category
 * that has extensions, and optionally a project-file entry at the end. Extensions in the
 * exceptions sequence are dropped from every entry. The Build*FilterExtensions helpers each pass
 * one flag to the flags-based overload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NeverTranslateNS;
using WPFElementsRes.Properties;

namespace SharedManagedTypes.SupportedFileExtensions
{
    public class SupportedFileExtensionFilterBuilder : ISupportedFileExtensionFilterBuilder
    {
        /// <summary>
        /// Flags combine with |; SupportedLibraryFiles is Images, Audio and Video together, value
        /// 7.
        /// </summary>
        [Flags]
        public enum DefaultSupportedFileCategories
        {
            None = 0,
            Images = 1,
            Audio = 2,
            Video = 4,
            Presentation = 8,
            CamtasiaFilesOnly = 16,
            SupportedLibraryFiles = Images | Audio | Video
        }

        #region Constant & Read-only Fields

        /// <summary>
        /// Placeholders: the display label, the comma-separated extensions shown in the label, then
        /// the semicolon-separated pattern the dialog matches.
        /// </summary>
        private const string _categoryCompositionString = "{0} ({1})|{2}";
        private const char _categorySeparator = '|';
        private const char _extensionSeparator = ',';
        private const string _projectFileExtensions = "*.tscproj,*.camproj";

        #endregion

        /// <summary>
        /// Not null-checked; a null checker fails at its first use in any build method.
        /// </summary>
        private ISupportedFileExtensionChecker _supportedfileExtensionChecker;

        public SupportedFileExtensionFilterBuilder(ISupportedFileExtensionChecker supportedExtensionChecker)
        {
            _supportedfileExtensionChecker = supportedExtensionChecker;
        }

        private string BuildAllCategoryString(List<string> categories, IEnumerable<string> exceptions)
        {
            // Empty category strings are skipped, so they add no empty entry to the combined list.
            var categoryExtensions = _supportedfileExtensionChecker.SupportedFileTypesByCategory
                                     .Where(x =>
                                                categories.Contains(x.Key)
                                                && !String.IsNullOrEmpty(x.Value))
                                     .SelectMany(x => x.Value.Split(_extensionSeparator));

            // Aggregate has no seed, so this throws InvalidOperationException when every extension
            // is excluded or no listed category has any.
            var allExtensions = categoryExtensions
                                .Except(exceptions)
                                .Aggregate((s1, s2) => s1 + "," + s2);

            // Extensions follow the checker table's enumeration order, not the order of the
            // categories list.
            return String.Format(CultureInfo.CurrentCulture,
                                 _categoryCompositionString,
                                 Resources.IDS_Import_All_Media_Files,
                                 allExtensions,
                                 allExtensions.Replace(_extensionSeparator, ';'));
        }

        private string BuildSingleCategoryString(string category, IEnumerable<string> exceptions)
        {
            // Indexing throws KeyNotFoundException for an unknown category;
            // AppendIfExtensionsPresent checks the key first. When every extension is excluded,
            // the entry becomes "label ()|".
            var extensions = string.Join(NeverTranslateClass.NeverTranslate(","),
                                         _supportedfileExtensionChecker.SupportedFileTypesByCategory[category]
                                                                       .Split(',')
                                                                       .Except(exceptions));

            return String.Format(CultureInfo.CurrentCulture,
                                 _categoryCompositionString,
                                 category,
                                 extensions,
                                 extensions.Replace(_extensionSeparator, ';'));
        }

        private void AppendIfExtensionsPresent(ref string entireString, string category, IEnumerable<string> exceptions)
        {
            // Skips categories missing from the table or holding an empty string, so a flag for an
            // absent category produces no entry.
            if (_supportedfileExtensionChecker.SupportedFileTypesByCategory.ContainsKey(category)
                && !String.IsNullOrEmpty(_supportedfileExtensionChecker.SupportedFileTypesByCategory[category]))
            {
                // Every entry gets a leading separator, and the caller trims the first one.
                entireString += _categorySeparator + BuildSingleCategoryString(category, exceptions);
            }
        }

        private string BuildFileExtensionFilterFromCategories(List<string> categories, IEnumerable<string> exceptions)
        {
            if (categories == null)
            {
                throw new ArgumentNullException(nameof(categories));
            }

            var fileExtensionToString = String.Empty;
            foreach (var category in categories)
            {
                AppendIfExtensionsPresent(ref fileExtensionToString, category, exceptions);
            }
            
            // TrimStart removes the leading '|' of the first entry; with no entries the result
            // stays empty.
            return fileExtensionToString?.TrimStart(_categorySeparator);
        }

        public string BuildFileExtensionFilter(IEnumerable<string> exceptions)
        {
            // Image, audio and video come first, then any other table keys not yet listed, such as
            // presentation or categories added through the checker. Union removes duplicates.
            var allCategories = new List<string>
                                {
                                    Resources.IDS_Import_Image_Files,
                                    Resources.IDS_Import_Audio_Files,
                                    Resources.IDS_Import_Video_Files
                                }.Union(_supportedfileExtensionChecker.SupportedFileTypesByCategory.Keys)
                                 .ToList();

            // This overload always puts the all-categories entry first, even when only one
            // category has extensions.
            return
                BuildAllCategoryString(allCategories, exceptions) + _categorySeparator
                + BuildFileExtensionFilterFromCategories(allCategories, exceptions);
        }

        public string BuildFileExtensionFilter(DefaultSupportedFileCategories selectedCategories,
                                               IEnumerable<string> exceptions)
        {
            var categories = new List<string>();

            if (selectedCategories.HasFlag(DefaultSupportedFileCategories.Images))
            {
                categories.Add(Resources.IDS_Import_Image_Files);
            }

            if (selectedCategories.HasFlag(DefaultSupportedFileCategories.Audio))
            {
                categories.Add(Resources.IDS_Import_Audio_Files);
            }

            if (selectedCategories.HasFlag(DefaultSupportedFileCategories.Video))
            {
                categories.Add(Resources.IDS_Import_Video_Files);
            }

            if (selectedCategories.HasFlag(DefaultSupportedFileCategories.Presentation))
            {
                categories.Add(Resources.IDS_Import_Presentation_Files);
            }

            var fileExtensionString = BuildFileExtensionFilterFromCategories(categories, exceptions);

            // A combined entry is added only when two or more categories are requested. The count
            // comes from the flags, not from whether each category has extensions.
            if (categories.Count > 1)
            {
                fileExtensionString =
                    BuildAllCategoryString(categories, exceptions) + _categorySeparator + fileExtensionString;
            }

            // The editor's own project files are no import category of the checker; their entry
            // comes after the media entries.
            if (selectedCategories.HasFlag(DefaultSupportedFileCategories.CamtasiaFilesOnly))
            {
                // The project label resource is formatted with an empty argument, and the spaces
                // this leaves are trimmed.
                var projectFilter = String.Format(CultureInfo.CurrentCulture,
                                                  _categoryCompositionString,
                                                  String.Format(Resources.IDS_Project_Files, String.Empty).Trim(),
                                                  _projectFileExtensions,
                                                  _projectFileExtensions.Replace(_extensionSeparator, ';'));
                // With only the project flag set, the media string is empty, so no leading
                // separator is added.
                fileExtensionString = String.IsNullOrEmpty(fileExtensionString)
                                          ? projectFilter
                                          : fileExtensionString + _categorySeparator + projectFilter;
            }

            return fileExtensionString;
        }

        public string BuildImageFilterExtensions(IEnumerable<string> exceptions)
        {
            // Each single-flag helper yields one entry and no combined entry, since only one
            // category is requested.
            return BuildFileExtensionFilter(DefaultSupportedFileCategories.Images, exceptions);
        }

        public string BuildVideoFilterExtensions(IEnumerable<string> exceptions)
        {
            return BuildFileExtensionFilter(DefaultSupportedFileCategories.Video, exceptions);
        }

        public string BuildAudioFilterExtensions(IEnumerable<string> exceptions)
        {
            return BuildFileExtensionFilter(DefaultSupportedFileCategories.Audio, exceptions);
        }

        public string BuildPresentationFilterExtensions(IEnumerable<string> exceptions)
        {
            return BuildFileExtensionFilter(DefaultSupportedFileCategories.Presentation, exceptions);
        }
    }
}
