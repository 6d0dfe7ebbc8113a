/*
 * Holds the folder names used for preset storage and builds relative paths from them with
 * Path.Combine; none of the paths is rooted.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace WPFCommonFiles.Presets
{
    [ExcludeFromCodeCoverage]
    public static class PresetDefines
    {
        public const string RootFolderName = "Tools";
        public const string AnnotationsFolderName = "Annotations";
        public const string DefaultsFolderName = "Defaults";
        public const string UserFolderName = "User";

        /// <summary>
        /// Computed on each access; on Windows this gives Tools\Annotations, and
        /// DefaultAnnotationsPath then gives Tools\Annotations\Defaults.
        /// </summary>
        public static string AnnotationsPath => Path.Combine(RootFolderName, AnnotationsFolderName);
        public static string DefaultAnnotationsPath => Path.Combine(AnnotationsPath, DefaultsFolderName);
        public static string UserAnnotationsPath => Path.Combine(AnnotationsFolderName, UserFolderName);

        /// <summary>
        /// Evaluated once when the class initializes, holding the single entry Annotations\User.
        /// </summary>
        public static IEnumerable<string> UserPresetsFolders { get; } = new[] { UserAnnotationsPath };
    }
}
