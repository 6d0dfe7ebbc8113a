/*
 * Replaces the user's favorites file with one chosen for import, then reloads the repository so
 * the imported favorites take effect. If a favorites file already exists, the user is asked
 * through the conflict resolver first, and declining ends the import with false. Otherwise the
 * destination folder is created, the file copied over the old one, and the repository reloaded
 * before true is returned.
 */
using System;
using System.Threading.Tasks;
using SystemInterface.IO;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.WindowWrappers;
using static SharedManagedTypes.IOHelpers.FileExtensions;

namespace WPFCamtasia.Favorites;

public class FavoritesImporter
{
    private readonly IFile _file;
    private readonly IDirectory _directory;
    private readonly IFavoritesPathProvider _favoritesPathProvider;
    private readonly IWindowOwnerResolver _windowOwnerResolver;
    private readonly IFavoritesRepository _favoritesRepository;

    public FavoritesImporter(IFile file, IDirectory directory, IFavoritesPathProvider favoritesPathProvider, IWindowOwnerResolverProvider windowOwnerResolverProvider, IFavoritesRepository favoritesRepository)
    {
        _file = file ?? throw new ArgumentNullException(nameof(file));
        _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        _favoritesPathProvider = favoritesPathProvider ?? throw new ArgumentNullException(nameof(favoritesPathProvider));
        if (windowOwnerResolverProvider == null)
        {
            throw new ArgumentNullException(nameof(windowOwnerResolverProvider));
        }
        // The resolver is taken once, for the main window, and later passed as the owner of the
        // conflict prompt.
        _windowOwnerResolver = windowOwnerResolverProvider.GetMainWindowResolver();
        _favoritesRepository = favoritesRepository ?? throw new ArgumentNullException(nameof(favoritesRepository));
    }

    public async Task<bool> ImportAsync(string filePath, IImportConflictResolver importConflictResolver, IProgress<double> progress)
    {
        if (_file.Exists(_favoritesPathProvider.FilePath))
        {
            if (!importConflictResolver.PromptForReplacingContent(WPFElementsRes.Properties.Resources.IDS_Import_Favorites_Conflict_Prompt, _windowOwnerResolver))
            {
                // Progress is reported as complete on both the declined and the successful path.
                progress.Report(1d);
                return false;
            }
        }

        // Creating the parent folder first lets the copy succeed when no favorites folder exists
        // yet, as on a first import.
        IDirectoryInfo destFolderInfo = _directory.GetParent(_favoritesPathProvider.FilePath);
        _directory.CreateDirectory(destFolderInfo.FullName);
        // Overwrite is true because any conflict has already been confirmed above; a copy that
        // fails leaves the old file in place.
        await _file.CopyAsync(filePath, _favoritesPathProvider.FilePath, true);

        // Reloading after the copy brings the repository's in-memory data, and any FavoritesLoaded
        // listeners, in line with the imported file.
        _favoritesRepository.Load();

        progress.Report(1d);
        return true;
    }
}
