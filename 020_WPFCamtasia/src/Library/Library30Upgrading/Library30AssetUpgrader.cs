/*
 * Rewrites a copied .assetproj in place so that every "src" path ahead of the "timeline" section
 * is cut down to its file name. The file is read and written as UTF-8 without a byte order mark.
 * Any failure is logged with the file path and rethrown.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using NeverTranslateNS;
using SystemInterface.IO;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class Library30AssetUpgrader : ILibrary30AssetUpgrader
    {
        private readonly IFile _file;
        private readonly IErrorLogger _errorLogger;

        public Library30AssetUpgrader(IFile file, [NotNull] IErrorLogger errorLogger)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        public void ConvertToRelativePathInSourceBin(string assetProjPath)
        {
            try
            {
                ReplaceAbsolutePathsInAssetProj(assetProjPath);
            }
            catch(Exception exception)
            {
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate("An exception was thrown while trying to convert absolute paths in the file: " + assetProjPath));
                _errorLogger.LogException(exception);
                throw;
            }
        }

        private void ReplaceAbsolutePathsInAssetProj(string assetProjPath)
        {
            // The same BOM-less encoding is used for writing, so the rewritten file does not gain
            // a byte order mark.
            var utf8NoBOM = new UTF8Encoding(false);
            var assetProjContents = _file.ReadAllText(assetProjPath, utf8NoBOM);
            var newAssetProjContents = ReplaceAbsolutePathsInSourceBin(assetProjContents);
            _file.WriteAllText(assetProjPath, newAssetProjContents, utf8NoBOM);
        }

        private int GetStartOfTimelineSection(string assetProjContents)
        {
            // Only the exact spacing "\"timeline\" :" is found; index 0 is treated as not found as
            // well.
            int timelineStartIndex = assetProjContents.IndexOf(@"""timeline"" :");
            if (timelineStartIndex <= 0)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("Could not find timeline section in .assetproj file"));
            }

            return timelineStartIndex;
        }

        private string GetReplacementPathOnRegexMatch(Match match)
        {
            var BeforeGroup = NeverTranslateClass.NeverTranslate("before");
            var SrcfileGroup = NeverTranslateClass.NeverTranslate("srcfile");
            var AfterGroup = NeverTranslateClass.NeverTranslate("after");

            var beforeMatchedString = match.Groups[BeforeGroup].Value;
            var fileMatchedString = match.Groups[SrcfileGroup].Value;
            var afterMatchedString = match.Groups[AfterGroup].Value;

            // E.g. a captured "C:\\media\\clip.mp4" keeps only "clip.mp4", while the quote, key
            // and trailing comma come back unchanged from the other groups.
            var shortenedMatchedFileString = Path.GetFileName(fileMatchedString);

            return beforeMatchedString + shortenedMatchedFileString + afterMatchedString;
        }

        private string ReplaceAbsolutePathsInSourceBin(string assetProjContents)
        {
            // Empty contents are rejected before the timeline search runs.
            if (assetProjContents.Length == 0)
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("The assetproj contents cannot be empty"));
            }

            int timelineStartIndex = GetStartOfTimelineSection(assetProjContents);
            var beforeTimeline = assetProjContents.Substring(0, timelineStartIndex);
            var afterTimeline = assetProjContents.Substring(timelineStartIndex);

            // Matches one whole line per src entry; the greedy path group backtracks so the
            // closing quote and optional comma land in "after".
            var assetProjPathRegex = @"(?<before>^\s*""src""\s*:\s*"")(?<srcfile>.*)(?<after>""[,]?\s*$)";

            // Only the part before the timeline is changed, so src values inside the timeline keep
            // their original paths.
            var modifiedBeforeTimeline = Regex.Replace(beforeTimeline, assetProjPathRegex, GetReplacementPathOnRegexMatch, RegexOptions.Multiline);
            return modifiedBeforeTimeline + afterTimeline;
        }
    }
}
