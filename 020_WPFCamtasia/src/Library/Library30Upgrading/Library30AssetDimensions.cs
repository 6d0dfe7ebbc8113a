/*
 * Works out an asset's pixel size in up to three steps. It first parses a "WxH" string. If that
 * gives no positive size, it reads "width" and "height" lines from the .assetproj text ahead of
 * the sourceBin section. If neither works, it falls back to 1920x1080. Any exception is logged
 * with the project path and rethrown to the caller.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using NeverTranslateNS;
using SystemInterface.IO;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class Library30AssetDimensions : ILibrary30AssetDimensions
    {
        private readonly IFile _file;
        private readonly IErrorLogger _errorLogger;
        /// <summary>
        /// Fallback used when neither the string nor the project yields a positive width and
        /// height.
        /// </summary>
        private readonly Size _defaultAssetDimension = new Size(1920, 1080);

        public Library30AssetDimensions(IFile file, IErrorLogger errorLogger)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        public Size GetAssetDimensions(string assetDimension, string assetProjPath)
        {
            try
            {
                return GetAssetDimensionsImpl(assetDimension, assetProjPath);
            }
            catch (Exception exception)
            {
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate("An exception occurred while trying to read dimensions for the asset " + assetProjPath));
                _errorLogger.LogException(exception);
                throw;
            }
        }

        private Size GetAssetDimensionsImpl(string assetDimension, string assetProjPath)
        {
            var dimension = ParseAssetDimensionString(assetDimension);
            if (IsValidAssetDimension(dimension))
            {
                return dimension;
            }

            dimension = ReadAssetDimensionFromAssetProj(assetProjPath);
            if (IsValidAssetDimension(dimension))
            {
                return dimension;
            }

            return _defaultAssetDimension;
        }

        private bool IsValidAssetDimension(Size dimension)
        {
            // WPF's Size.Empty has negative-infinity sides, so the Empty results returned below
            // always fail this check, as does a zero side.
            return dimension.Width > 0 && dimension.Height > 0;
        }

        private Size ParseAssetDimensionString(string assetDimension)
        {
            if (string.IsNullOrWhiteSpace(assetDimension))
            {
                return Size.Empty;
            }

            // E.g. "1280 x 720" splits into "1280 " and " 720", which trim to 1280 by 720; an
            // uppercase "X" gives one part and returns Empty.
            var numbers = assetDimension.Split('x');
            if (numbers.Length != 2)
            {
                return Size.Empty;
            }

            // int.Parse throws on text such as "abc", so a malformed string ends in the logged
            // rethrow rather than falling through to the project file.
            int width = int.Parse(numbers[0].Trim(' '));
            int height = int.Parse(numbers[1].Trim(' '));

            return new Size(width, height);
        }

        private Size ReadAssetDimensionFromAssetProj(string assetProjPath)
        {
            if(string.IsNullOrWhiteSpace(assetProjPath))
            {
                return Size.Empty;
            }
            // A missing or empty path returns Empty, which lets the default size apply.
            if(!_file.Exists(assetProjPath))
            {
                return Size.Empty;
            }
            var contents = _file.ReadAllText(assetProjPath);

            // Throws when the exact text "\"sourceBin\" :" is absent or starts the file, and that
            // aborts the whole lookup.
            var sourceBinStart = GetStartOfSourceBinSection(contents);
            // Only text before sourceBin is searched, so width and height values belonging to
            // source entries are never picked up.
            var jsonUntilSourceBin = contents.Substring(0, sourceBinStart);

            int width = ParseTagValueFromJson(NeverTranslateClass.NeverTranslate("width"), jsonUntilSourceBin);
            int height = ParseTagValueFromJson(NeverTranslateClass.NeverTranslate("height"), jsonUntilSourceBin);
            return new Size(width, height);
        }

        private int ParseTagValueFromJson(string tagName, string json)
        {
            const string TagValueGroupName = "tagValue";
            // Multiline mode applies ^ and $ per line; the pattern matches a line like  "width" :
            // 1280, and captures everything up to the first comma. A last property with no
            // trailing comma does not match.
            var regex = NeverTranslateClass.NeverTranslate(@"(^\s*""" + tagName + @"""\s*:\s*)(?<" + TagValueGroupName + @">[^,]+)(\s*,\s*$)");
            double tagNameValueAsString;
            // A failed parse leaves 0, which fails validation; the value is truncated, so "1279.9"
            // becomes 1279.
            double.TryParse(Regex.Match(json, regex, RegexOptions.Multiline).Groups[NeverTranslateClass.NeverTranslate(TagValueGroupName)].Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out tagNameValueAsString);

            return (int)tagNameValueAsString;
        }

        private int GetStartOfSourceBinSection(string assetProjContents)
        {
            int sourceBinStartIndex = assetProjContents.IndexOf(@"""sourceBin"" :");
            if (sourceBinStartIndex <= 0)
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("Could not find sourceBin section in .assetproj file"));
            }

            return sourceBinStartIndex;
        }
    }
}
