/*
 * Shared names, extensions, limits and file matchers for the asset library. Category and folder
 * names are passed through NeverTranslate on each read. The matchers are built fresh as delegates
 * each time they are accessed and test for a case-insensitive suffix of FileInfo.FullName. Both
 * version properties return a new Version of 4.0 on every read.
 */
using System;
using System.IO;
using NeverTranslateNS;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Library
{
    public static class LibraryDefines
    {
        public const string Library30FolderName = "Library 3.0";

        public const string Library30UpgradedTempLocationDirectory = "UpgradedAssets";

        public const string AssetInfoJsonExtension = ".json";

        public const string AssetIdProperty = "Asset Id";

        public const string AssetServiceUserAgent = "Camtasia Editor 2027";

        public const int LIBRARY_MAX_PATH = 255;

        public const int LIBRARY_MAX_DIRECTORY_PATH = 248;

        // Updated to V4.0 (this bumps major version).
        public static string Version => NeverTranslateClass.NeverTranslate("4.0");

        public static string CamtasiaLibrariesCategory =>
            NeverTranslateClass.NeverTranslate("Camtasia Libraries");

        public static string UserLibrariesCategory => NeverTranslateClass.NeverTranslate("User Libraries");
        
        public static string TeamLibrariesCategory => NeverTranslateClass.NeverTranslate("Team Libraries");

        /// <summary>
        /// The array is built once when the type is first used, in the fixed order of the three
        /// category properties.
        /// </summary>
        public static string[] LibraryCategories { get; } =
            {CamtasiaLibrariesCategory, UserLibrariesCategory, TeamLibrariesCategory};
       
        public static string TempDirectory => NeverTranslateClass.NeverTranslate("Temp");

        public static string DefaultLibrary => Resources.IDS_Library_DefaultUserLibrary;

        public static Func<FileInfo, bool> LibpkgMatcher =>
            f => f.FullName.EndsWith(NeverTranslateClass.NeverTranslate(".libpkg"), StringComparison.OrdinalIgnoreCase);

        public static Func<FileInfo, bool> AssetProjMatcher =>
            f => f.FullName.EndsWith(".assetproj", StringComparison.OrdinalIgnoreCase);

        public static Func<FileInfo, bool> BasicInfoMatcher =>
            f => f.FullName.EndsWith(".info.json", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Only ".info.json" files count as mutable; ImmutableFileMatcher is simply its negation,
        /// so every other file, ".assetproj" and ".libpkg" included, counts as immutable.
        /// </summary>
        public static Func<FileInfo, bool> MutableFileMatcher => BasicInfoMatcher;

        public static Func<FileInfo, bool> ImmutableFileMatcher => f => !MutableFileMatcher(f);

        public static int MAX_ASSET_DISPLAY_NAME_LIMIT => 50;

        /// <summary>
        /// Minimum supported library version for this verison of Camtasia
        /// </summary>
        public static Version MinimumSupportedVersion => new Version(4, 0);
        /// <summary>
        /// CurrentVersion equals MinimumSupportedVersion, so only a library of version 4.0 or later
        /// falls within the supported range.
        /// </summary>
        public static Version CurrentVersion => new Version(4, 0);
    }
}
