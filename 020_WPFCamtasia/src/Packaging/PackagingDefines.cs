/*
 * Defines the package format version and the fixed names of the info file and the content folders
 * used inside a package.
 */
using System;
using SystemWrapper.IO;

namespace WPFCamtasia.Packaging
{
    public static class PackagingDefines
    {
        /// <summary>
        /// Builds a new 1.0.0 instance on each read; Version compares by value, so equality checks
        /// still work.
        /// </summary>
        public static Version Version
        {
            get
            {
                return new Version(1, 0, 0);
            }
        }
        public const string PackageInfoFileName = "packageInfo.json";
        public const string TemplatesFolderName = "Templates";
        public const string ThemesFolderName = "Themes";
        public const string LibrariesFolderName = "Libraries";
        public const string ShortcutsFolderName = "Shortcuts";
        public const string FavoritesFolderName = "Favorites";
        public const string ToolsFolderName = "Tools";
        public const string ExporterPresetsFolderName = "ExportPresets";
        public const string DefaultPackagesFolderName = "Default Packages";

    }
}
