/*
 * Maps team-library assets to files under the team library folder, and routes existence checks,
 * folder creation and deletion through the injected IFile and IDirectory. Each asset path is the
 * library folder, then the asset hash, then the version id when present, then the item name. Each
 * stage is checked to resolve inside its parent folder before it is returned. Delete failures go
 * to the error logger instead of being thrown.
 */
using System;
using System.IO;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Library;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using SharedManagedTypes.Logging;
using NeverTranslateNS;

namespace WPFCamtasia.Library.CloudTeamLibrary
{
    public class TeamLibraryFileManager : ITeamLibraryFileManager
    {
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IErrorLogger _errorLogger;

        public TeamLibraryFileManager(ILibraryPathProvider libraryPathProvider, IFile file, IErrorLogger errorLogger, IDirectory directory)
        {
            // Each dependency is required; a null one throws ArgumentNullException naming that
            // parameter.
            _libraryPathProvider = libraryPathProvider ?? throw new ArgumentNullException("libraryPathProvider");
            _file = file ?? throw new ArgumentNullException("file");
            _directory = directory ?? throw new ArgumentNullException("directory");
            _errorLogger = errorLogger ?? throw new ArgumentNullException("errorLogger");
        }

        private string GetAssetDirectory(AssetViewModel teamAsset)
        {
            string libraryDirectory = _libraryPathProvider.TeamLibraryFileDirectory;
            // Hash abc with version v2 maps to the library folder plus abc\v2; without a version
            // it maps to the library folder plus abc.
            string directory = teamAsset.VersionId != null ? Path.Combine(libraryDirectory, teamAsset.AssetHash, teamAsset.VersionId) : Path.Combine(libraryDirectory, teamAsset.AssetHash);
            return EnsureInsideDirectory(libraryDirectory, directory);
        }

        public string GetAssetFilePath(AssetViewModel teamAsset)
        {
            string assetDirectory = GetAssetDirectory(teamAsset);
            // The item name is checked against the asset folder, so a name whose .. segments lead
            // out of it throws InvalidOperationException.
            return EnsureInsideDirectory(assetDirectory, Path.Combine(assetDirectory, teamAsset.ItemName));
        }

        private static string EnsureInsideDirectory(string baseDirectory, string path)
        {
            // An empty base means the current directory. A trailing separator is added so that a
            // sibling folder such as lib2 does not pass a prefix test against lib.
            string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
            if (!Path.EndsInDirectorySeparator(fullBase))
            {
                fullBase += Path.DirectorySeparatorChar;
            }

            // GetFullPath resolves relative and .. segments before the case-insensitive prefix
            // test. A path that resolves to the base folder itself also fails, because it lacks
            // the added separator.
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate($"Path is outside of its folder: {path}"));
            }

            // Returns the path as given, not its normalized full form.
            return path;
        }

        public bool AssetExists(string assetFilePath)
        {
            return _file.Exists(assetFilePath);
        }

        public void CreateAssetDirectory(AssetViewModel teamAsset)
        {
            string directory = GetAssetDirectory(teamAsset);
            // Creates the folder only when it is missing; the path check in GetAssetDirectory may
            // throw before this point.
            if (!_directory.Exists(directory))
            {
                _directory.CreateDirectory(directory);
            }
        }

        public void DeleteFile(string assetFilePath)
        {
            // Failures are logged with the exception message and not rethrown.
            try
            {
                _file.DeleteIfExists(assetFilePath);
            }
            catch (Exception ex)
            {
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate($"Failed to delete file: {assetFilePath} due to {ex.Message}"));
            }
        }
    }
}
