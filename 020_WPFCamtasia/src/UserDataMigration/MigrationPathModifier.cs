using System.Text.RegularExpressions;

namespace SharedManagedTypes.UserDataMigration
{
    /// <summary>
    /// Maps a path in the versionless user data folders onto the same path in version 25's
    /// folders, where the data to migrate lies: the "Camtasia Studio" folder becomes
    /// "Camtasia Studio 25", the name version 25 gave its folders (see IdentityCache).
    /// </summary>
    public static class MigrationPathModifier
    {
        private static readonly Regex VersionlessFolder = new Regex(@"(?<=^|[\\/])Camtasia Studio(?=[\\/]|$)", RegexOptions.IgnoreCase);

        /// <summary>
        /// A path without the versionless folder is returned unchanged.
        /// </summary>
        public static string ChangeVersionlessPathToV25Path(string versionlessPath)
        {
            return VersionlessFolder.Replace(versionlessPath, "Camtasia Studio 25");
        }
    }
}
