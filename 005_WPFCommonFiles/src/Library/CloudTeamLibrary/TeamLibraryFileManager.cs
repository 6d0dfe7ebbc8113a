/*
 * Maps team library assets to files on disk and wraps the existence, directory creation and
 * deletion calls behind injected IFile, IDirectory and logger abstractions. An asset's path is
 * built from the team library root, its hash, an optional version id and its item name, and every
 * computed path is checked to resolve inside that root before it is returned. Deletion failures
 * are logged rather than thrown.
 */
using System;
using System.IO;
using InteropDependencies;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Library.CloudTeamLibrary
{
    public class TeamLibraryFileManager : ITeamLibraryFileManager
    {
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IErrorLogger _errorLogger;

        /// <summary>
        /// Every dependency is required; a null one throws ArgumentNullException at construction.
        /// </summary>
        public TeamLibraryFileManager(ILibraryPathProvider libraryPathProvider, IFile file, IErrorLogger errorLogger, IDirectory directory)
        {
            this._libraryPathProvider = libraryPathProvider ?? throw new ArgumentNullException(nameof(libraryPathProvider));
            this._file = file ?? throw new ArgumentNullException(nameof(file));
            this._directory = directory ?? throw new ArgumentNullException(nameof(directory));
            this._errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        }

        /// <summary>
        /// Layout is root/hash/versionId when a version id exists, else root/hash; for root
        /// C:\Lib\Team, hash abc and version v2 this gives C:\Lib\Team\abc\v2.
        /// </summary>
        private string GetAssetDirectory(AssetViewModel teamAsset)
        {
            if (teamAsset.VersionId != null)
            {
                return Path.Combine(this._libraryPathProvider.TeamLibraryFileDirectory, teamAsset.AssetHash,
                    teamAsset.VersionId);
            }
            return Path.Combine(this._libraryPathProvider.TeamLibraryFileDirectory, teamAsset.AssetHash);
        }

        public string GetAssetFilePath(AssetViewModel teamAsset)
        {
            // Continuing that example, ItemName clip.mp4 gives C:\Lib\Team\abc\v2\clip.mp4; a name
            // such as ..\..\x.mp4 or a rooted name resolves outside the root and throws below.
            string assetFilePath = Path.Combine(GetAssetDirectory(teamAsset), teamAsset.ItemName);
            if (!this.IsInsideTeamLibraryDirectory(assetFilePath))
            {
                throw new InvalidOperationException($"Asset file path is outside the team library directory (FilePath:{assetFilePath})");
            }
            return assetFilePath;
        }

        private bool IsInsideTeamLibraryDirectory(string path)
        {
            string baseDirectory = this._libraryPathProvider.TeamLibraryFileDirectory;
            // The trailing separator makes the prefix test match whole folder names, so
            // C:\Lib\TeamOther\a does not pass for root C:\Lib\Team; an empty or null root is
            // treated as the current directory.
            string fullBase = Path.TrimEndingDirectorySeparator(Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory)) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // Both sides are full paths, so .. segments are already resolved; the comparison
            // ignores case.
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        public bool AssetExists(string assetFilePath)
        {
            return this._file.Exists(assetFilePath);
        }

        public void CreateAssetDirectory(string assetDirectory)
        {
            // Creates the folder only when it is missing, so repeated calls are harmless.
            if (!this._directory.Exists(assetDirectory)) this._directory.CreateDirectory(assetDirectory);
        }

        public void DeleteFile(string assetFilePath)
        {
            try
            {
                // Any exception from the delete is caught and logged, so callers never see a
                // failed delete and cannot tell it from success.
                this._file.DeleteIfExists(assetFilePath);
            }
            catch (Exception e)
            {
                this._errorLogger.LogError(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Failed to delete file: " + assetFilePath + " due to " + e.Message));
            }
        }
    }
}
