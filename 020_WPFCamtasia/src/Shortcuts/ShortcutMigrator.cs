/*
 * Copies the user shortcuts file from an older location to the current path as a user-data
 * migration step. The current path comes from the path provider and the old one is derived from
 * it. The injected predicate decides from both paths whether the copy runs at all.
 */
using System;
using SharedManagedTypes.UserDataMigration;
using SystemInterface.IO;
using WPFCommonFiles;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Shortcuts
{
    public class ShortcutMigrator : IUserDataMigrator
    {
        private readonly IFile _file;
        private readonly IShortcutPathProvider _shortcutPathProvider;
        private readonly IErrorLogger _errorLogger;
        private readonly ShouldMigrateBasedOnLocationFunction _shouldMigrateBasedOnLocationFunc;

        public ShortcutMigrator(IFile file, IShortcutPathProvider shortcutPathProvider,
            IErrorLogger errorLogger, ShouldMigrateBasedOnLocationFunction shouldMigrateBasedOnLocationFunc)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _shortcutPathProvider = shortcutPathProvider ?? throw new ArgumentNullException(nameof(shortcutPathProvider));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _shouldMigrateBasedOnLocationFunc =
                shouldMigrateBasedOnLocationFunc ?? throw new ArgumentNullException(nameof(shouldMigrateBasedOnLocationFunc));
        }

        public void Migrate()
        {
            string newFilePath = _shortcutPathProvider.FilePath;
            string oldFilePath = MigrationPathModifier.ChangeVersionlessPathToV25Path(newFilePath);
            // The predicate receives the old path first and the new path second.
            if (!_shouldMigrateBasedOnLocationFunc(oldFilePath, newFilePath)) return;
            
            try
            {
                // Any exception from the copy is logged and swallowed, so a failed copy does not
                // propagate out of Migrate.
                _file.Copy(oldFilePath, newFilePath);
            }
            catch (Exception e)
            {
                _errorLogger.LogException(e);
            }
        }
    }
}
