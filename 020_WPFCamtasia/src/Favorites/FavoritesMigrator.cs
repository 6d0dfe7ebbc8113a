/*
 * Carries a favorites file over from an older location into the current one. The source path is
 * derived from the current path, a supplied function decides from both paths whether to copy at
 * all, and the copy creates the destination folder first. Exceptions raised while creating the
 * folder or copying are logged with a fixed message and not rethrown.
 */
using System;
using SystemInterface.IO;
using WPFCommonFiles;
using SharedManagedTypes.Logging;
using NeverTranslateNS;
using SharedManagedTypes.UserDataMigration;

namespace WPFCamtasia.Favorites;

public class FavoritesMigrator : IUserDataMigrator
{
    private readonly IDirectory _directory;
    private readonly IFile _file;
    private readonly IFavoritesPathProvider _favoritesPathProvider;
    private readonly IErrorLogger _errorLogger;
    private readonly ShouldMigrateBasedOnLocationFunction _shouldMigrateBasedOnLocationFunc;

    public FavoritesMigrator(IDirectory directory, IFile file, IFavoritesPathProvider favoritesPathProvider, IErrorLogger errorLogger, ShouldMigrateBasedOnLocationFunction shouldMigrateBasedOnLocationFunc)
    {
        _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        _file = file ?? throw new ArgumentNullException(nameof(file));
        _favoritesPathProvider = favoritesPathProvider ?? throw new ArgumentNullException(nameof(favoritesPathProvider));
        _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        _shouldMigrateBasedOnLocationFunc = shouldMigrateBasedOnLocationFunc ?? throw new ArgumentNullException(nameof(shouldMigrateBasedOnLocationFunc));
    }

    public void Migrate()
    {
        var destPath = _favoritesPathProvider.FilePath;

        // The source is derived from the destination path by MigrationPathModifier; the
        // destination is the current favorites file.
        var sourcePath = MigrationPathModifier.ChangeVersionlessPathToV25Path(destPath);
        bool shouldMigrate = _shouldMigrateBasedOnLocationFunc.Invoke(sourcePath, destPath);

        if (shouldMigrate)
        {
            MigrateFavoritesFile(sourcePath, destPath);
        }
    }

    private void MigrateFavoritesFile(string source, string destination)
    {
        try
        {
            var migratedFolder = _directory.GetParent(destination);
            // Creating the folder first lets the copy land where no favorites folder exists yet.
            _directory.CreateDirectory(migratedFolder.FullName);
            _file.Copy(source, destination);
        }
        catch (Exception)
        {
            // The exception's own details are not logged; only this fixed message is.
            _errorLogger.LogError(NeverTranslateClass.NeverTranslate("There was a problem with trying to migrate favorites."));
        }
    }
}
