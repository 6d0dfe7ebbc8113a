/*
 * Manages an on-disk asset library under a root folder supplied by a path provider. On load it
 * creates the folder layout, runs the unpack service, then walks the shipped and user library
 * folders recursively. For each folder it raises AddAssetToTree so a listener can build the
 * view-model tree, and it fetches thumbnails on background tasks. The other public methods map
 * tree item names to disk paths under the root and hand create, rename, move, copy and delete work
 * to the storage service, passing the temp folder along where that service takes one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using InteropDependencies.AssetLibrary;
using NeverTranslateNS;
using WPFCamtasia.Library.Exceptions;
using WPFCommonFiles.Library;
using WPFCommonFiles.ViewModel;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Library
{
    public class LibraryFileManager : ILibraryFileManager
    {
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly ILibraryStorage _libraryStorage;
        private readonly ILibraryThumbnailLoader _libraryThumbnailLoader;
        private readonly ILibraryBasicInfoLoader _libraryBasicInfoLoader;
        private readonly IErrorLogger _errorLogger;
        private readonly ILibraryUnpackService _libraryUnpackService;

        /// <summary>
        /// Every path property is recomputed from the provider on each read, so a change to the
        /// provider's FilePath moves all of them together.
        /// </summary>
        private string LibraryRootDirectory => _libraryPathProvider.FilePath;
        private string TempDirectory                => Path.Combine(LibraryRootDirectory, LibraryDefines.TempDirectory);
        private string CamtasiaLibrariesDirectory    => Path.Combine(LibraryRootDirectory, LibraryDefines.CamtasiaLibrariesCategory);
        private string UserLibrariesDirectory        => Path.Combine(LibraryRootDirectory, LibraryDefines.UserLibrariesCategory);
        /// <summary>
        /// The default library sits inside the user-libraries folder, so that folder must be
        /// created first.
        /// </summary>
        private string DefaultLibraryDirectory       => Path.Combine(UserLibrariesDirectory, LibraryDefines.DefaultLibrary);
        /// <summary>
        /// Handlers report the view model they built through e.Result; if there is no handler, or
        /// none sets Result, LoadAssetFolder returns null for that folder.
        /// </summary>
        public event EventHandler<AddAssetToTreeEventArgs> AddAssetToTree;

        public LibraryFileManager(ILibraryPathProvider libraryPathProvider,
                                  ILibraryStorage libraryStorage,
                                  ILibraryThumbnailLoader libraryThumbnailLoader,
                                  IErrorLogger errorLogger,
                                  ILibraryUnpackService libraryUnpackService,
                                  ILibraryBasicInfoLoader libraryBasicInfoLoader)
        {
            _libraryPathProvider = libraryPathProvider ?? throw new ArgumentNullException(nameof(libraryPathProvider));
            _libraryStorage = libraryStorage ?? throw new ArgumentNullException(nameof(libraryStorage));
            _libraryThumbnailLoader = libraryThumbnailLoader ?? throw new ArgumentNullException(nameof(libraryThumbnailLoader));
            _libraryBasicInfoLoader = libraryBasicInfoLoader ?? throw new ArgumentNullException(nameof(libraryBasicInfoLoader));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _libraryUnpackService = libraryUnpackService ?? throw new ArgumentNullException(nameof(libraryUnpackService));
        }

        /// <summary>
        /// There are two separate try blocks, so a failure while creating folders or unpacking is
        /// logged and the existing library on disk is still loaded.
        /// </summary>
        public async Task LoadLibraryAsync(string cultureCode)
        {
            try
            {
                // Runs before unpacking, so the folder layout is in place before the unpack
                // service is called.
                EnsureRequiredFoldersExist();

                await _libraryUnpackService.UnzipLibrariesOnStartupAsync(cultureCode);
            }
            catch (Exception ex)
            {
                _errorLogger.LogException(ex);
            }

            try
            {
                // The shipped-library folder is not created by EnsureRequiredFoldersExist, so it
                // is checked first; the user-libraries folder was created above and is walked
                // without a check.
                if (_libraryStorage.DirectoryExist(CamtasiaLibrariesDirectory))
                {
                    // LoadAssetFolder is synchronous and recursive, so it runs on a worker task. A
                    // null parent makes each top-level folder a root node.
                    await Task.Run(() => LoadAssetFolder(CamtasiaLibrariesDirectory,null));
                }

                await Task.Run(() => LoadAssetFolder(UserLibrariesDirectory,null));
                // The temp folder is cleared only when both walks finish without an exception.
                // Only its subdirectories are removed; loose files stay.
                ClearTempFolder();
            }
            catch (Exception ex)
            {
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate("An unexpected exception was thrown while loading the library."));
                _errorLogger.LogException(ex);
            }
        }


        private void ClearTempFolder()
        {
            var dirs = _libraryStorage.GetSubDirectories(TempDirectory);
            if (dirs == null || !dirs.Any())
            {
                return;
            }

            foreach (var subDirPath in dirs)
            {
                _libraryStorage.DeleteDirectory(subDirPath);
            }
        }

        /// <summary>
        /// Recursive walk of one folder and its subtree. An exception is logged and null is
        /// returned, so the walk of sibling folders goes on, but that folder's own subtree is not
        /// loaded.
        /// </summary>
        public AssetViewModel LoadAssetFolder(string assetFolder, AssetViewModel parentAsset = null)
        {
            try
            {
                ILibraryAssetBasicProperty assetProp = _libraryStorage.CreateAssetBasicProperty(assetFolder, _libraryPathProvider.FilePath);

                // A non-folder entry is an asset and must hold an .assetproj file to count as
                // valid.
                if (!assetProp.IsFolder)
                {
                    if (!_libraryStorage.HasAssetProjFile(assetFolder))
                    {
                        _errorLogger.LogError(NeverTranslateClass.NeverTranslate("no .assetproj in this folder: " + assetFolder + ", deleted folder"));
                        // The whole directory is removed from disk, not just hidden from the tree.
                        _libraryStorage.DeleteDirectory(assetFolder);
                        return null;
                    }

                    // If basic info cannot be loaded, the asset stays on disk but is skipped, and
                    // its subfolders are not walked.
                    if (!_libraryBasicInfoLoader.LoadBasicInfoWithRetry(assetProp, assetFolder))
                    {
                        return null;
                    }
                }

                var e = new AddAssetToTreeEventArgs()
                {
                    RootAsset = parentAsset,
                    AssetBasicProperty = assetProp
                };

                AddAssetToTree?.Invoke(this, e);
                AssetViewModel assetVM = e.Result;

                // Thumbnail work is not awaited, so this method returns before the bitmap is set,
                // and the catch below covers only the synchronous part.
                if (assetVM != null && assetProp.NeedThumbnail())
                {
                    // Move to background thread
                    Task.Run(() =>
                    {
                        _libraryThumbnailLoader.RecoverThumbnail(assetFolder);
                        LoadThumbnail(assetProp, assetFolder);
                        // Freezing lets a bitmap built on a worker thread be read by the UI thread
                        // that owns assetVM.
                        assetProp.ThumbnailBitmap.Freeze();
                        assetVM.ThumbnailBitmap = assetProp.ThumbnailBitmap;
                    });
                }

                // The walk continues even when assetVM is null; the children are then raised with
                // a null RootAsset.
                var subDirs = _libraryStorage.GetSubDirectories(assetFolder);
                foreach (var subDirPath in subDirs)
                {
                    LoadAssetFolder(subDirPath, assetVM);
                }

                return assetVM;
            }
            catch (Exception ex)
            {
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate("An exception was thrown while loading the asset in this folder: " + assetFolder));
                _errorLogger.LogException(ex);
                return null;
            }
        }


        private void LoadThumbnail(ILibraryAssetBasicProperty assetProp, string assetFolder)
        {
           assetProp.ThumbnailBitmap = _libraryThumbnailLoader.LoadThumbnail(assetFolder);
        }


        /// <summary>
        /// Deletes in post-order: children go before their folder, and each visited item lands in
        /// exactly one of the two lists. A child that fails does not stop the attempt on its
        /// parent.
        /// </summary>
        public void DeleteLibraryItemRecursive(AssetViewModel targetVM, List<AssetViewModel> successfulDeletions, List<AssetViewModel> unsuccessfulDeletions)
        {
            if (targetVM == null)
            {
                throw new ArgumentNullException(nameof(targetVM));
            }

            if (successfulDeletions == null)
            {
                throw new ArgumentNullException(nameof(successfulDeletions));
            }

            if (unsuccessfulDeletions == null)
            {
                throw new ArgumentNullException(nameof(unsuccessfulDeletions));
            }

            if (targetVM.IsFolder)
            {
                IReadOnlyList<AssetViewModel> children = targetVM.Children;
                foreach (AssetViewModel nodeLocal in children)
                {
                    DeleteLibraryItemRecursive(nodeLocal, successfulDeletions, unsuccessfulDeletions);
                }
            }

            // The item's tree name is mapped to a disk path under the root, and the temp folder is
            // handed to storage with it.
            if (_libraryStorage.CompleteDirectoryDelete(TempDirectory, FullDiskPath(targetVM.FullItemName)))
            {
                successfulDeletions.Add(targetVM);
            }
            else
            {
                unsuccessfulDeletions.Add(targetVM);
            }
        }

        /// <summary>
        /// Parents are created before children: the root before temp and user libraries, and user
        /// libraries before the default library.
        /// </summary>
        private void EnsureRequiredFoldersExist()
        {
            _libraryStorage.CreateNewFolder(LibraryRootDirectory);
            _libraryStorage.CreateNewFolder(TempDirectory);
            _libraryStorage.CreateNewFolder(UserLibrariesDirectory);
            _libraryStorage.CreateNewFolder(DefaultLibraryDirectory);
        }

        /// <summary>
        /// Joins a tree item name onto the root; for example, root "R" and "User\A" give
        /// "R\User\A". ArgumentNullException derives from ArgumentException, so both a null and an
        /// invalid name yield null.
        /// </summary>
        public string FullDiskPath(string fullNodePath)
        {
            try
            {
                return Path.Combine(LibraryRootDirectory, fullNodePath);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Characters are checked first; a null newName makes Any throw ArgumentNullException.
        /// </summary>
        public void RenameAssetFolder(String oldFullItemPath, String newName)
        {
            var invalidChar = Path.GetInvalidFileNameChars();
            if (newName.Any((c) => invalidChar.Contains(c)))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Cannot rename asset with invalid character"), nameof(newName));
            }

            // Callers supply a bare name; the asset extension is added by this method only.
            if (LibraryHelper.HasAssetFolderExtension(newName))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Cannot rename asset with asset extension"), nameof(newName));
            }

            String oldDiskPath = FullDiskPath(oldFullItemPath);
            bool isAnAsset = _libraryStorage.HasAssetProjFile(oldDiskPath);
            // An existing asset folder keeps its extension, so the folder is still recognised as
            // an asset after the rename.
            if (isAnAsset)
            {
                newName = LibraryHelper.AddAssetFolderExtension(newName);
            }
            
            _libraryStorage.RenameDirectory(oldDiskPath, newName);
        }

        public bool CreateNewFolder(String parentFullItemName, String newFolderName)
        {
            // Unlike the rename methods, the new folder name is not checked for invalid characters
            // here.
            String destinationPath = Path.Combine(LibraryRootDirectory, parentFullItemName);

            destinationPath = Path.Combine(destinationPath, newFolderName);
            return _libraryStorage.CreateNewFolder(destinationPath);
        }
        
        public string MoveAssetIntoFolder(string srcFullItemPath, string destinationFullItemPath, CopyOption copyOption)
        {
            // Both item names are mapped to disk paths; storage decides the result string, using
            // the temp folder as it needs.
            string srcDirPath = FullDiskPath(srcFullItemPath);
            string destinationDirPath = FullDiskPath(destinationFullItemPath);

            return _libraryStorage.MoveSrcIntoFolder(srcDirPath, destinationDirPath, TempDirectory, copyOption);
        }

        /// <summary>
        /// Builds a path under the user-libraries folder; SystemException covers the
        /// ArgumentException Path.Combine can throw, so a bad name yields null.
        /// </summary>
        public string NewLibraryPath(string newLibraryName)
        {
            try
            {
                return Path.Combine(UserLibrariesDirectory, newLibraryName);
            }
            catch (SystemException)
            {
                return null;
            }
        }

        /// <summary>
        /// Takes a full disk path, such as the one NewLibraryPath returns, not a tree item name.
        /// </summary>
        public void CreateNewBlankLibrary(string newLibraryPath)
        {
            _libraryStorage.CreateNewFolder(newLibraryPath);
        }

        public void CreateNewLibrary(string newLibraryName, string sourceLibraryFullPath)
        {
            // Copies the source library into the user-libraries folder under the new name.
            _libraryStorage.CopyFolderUnderCurrentFolder(newLibraryName, UserLibrariesDirectory, sourceLibraryFullPath);
        }

        /// <summary>
        /// The name is relative to the user-libraries folder, and that whole folder is deleted.
        /// </summary>
        public void CleanUpInvalidUserLibrary(string libraryName)
        {
            string userLibraryPath = Path.Combine(UserLibrariesDirectory, libraryName);
            _libraryStorage.DeleteDirectory(userLibraryPath);
        }

        public bool AssetExistOnDisk(string assetFullItemPath)
        {
            return _libraryStorage.DirectoryExist(FullDiskPath(assetFullItemPath));
        }

        public string CopyAssetToLibrary(string assetPath, string destinationLibraryPath)
        {
            // If no path info is found, both srcPath and dirName are null and are passed to the
            // copy as null.
            AssetPathInfo assetPathInfo = _libraryStorage.GetAssetPathInfo(assetPath);
            string srcPath = assetPathInfo?.FullPath;
            string dirName = assetPathInfo?.AssetDirectory;
            return _libraryStorage.CopyFolderUnderCurrentFolder(dirName, destinationLibraryPath, srcPath);
        }

        public void CleanUpUnfinishedAssetCopy(string newParentFolder)
        {
            _libraryStorage.DeleteDirectory(newParentFolder);
        }

        /// <summary>
        /// Loads each new asset under the given parent. A null result throws and stops the loop,
        /// but assets loaded earlier stay in the tree.
        /// </summary>
        public void LoadNewlyAddedAssetsToTree(IEnumerable<string> assetsToBeLoaded, AssetViewModel parentAssetViewModel, bool selectAssets)
        {
            if (assetsToBeLoaded == null || parentAssetViewModel == null)
            {
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("Arguments are null."));
            }

            foreach (var assetPath in assetsToBeLoaded)
            {
                var assetViewModel = LoadAssetFolder(assetPath, parentAssetViewModel);
                if (assetViewModel == null)
                {
                    throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("newly generated assetViewModel is null."));
                }
                // InSelectedLibrary is set before selection, because selection below depends on
                // it.
                SetInSelectedLibrary(parentAssetViewModel, assetViewModel);
                if (selectAssets)
                {
                    if (assetViewModel.InSelectedLibrary)
                    {
                        assetViewModel.IsSelected = true;
                    }
                    // Descendants are visited even when this asset itself was not selected.
                    SetIsSelectedOnAllChildrenLibraries(assetViewModel);
                }
            }
        }

        /// <summary>
        /// Sets the new asset's flag from its parent's IsAnAncestor check, then repeats the same
        /// check down the subtree, comparing each node to its own parent.
        /// </summary>
        private void SetInSelectedLibrary(AssetViewModel parentAssetViewModel, AssetViewModel assetViewModel)
        {
            assetViewModel.InSelectedLibrary = parentAssetViewModel.IsAnAncestor(assetViewModel);
            SetInSelectedLibraryRecursively(assetViewModel);
        }

        private void SetInSelectedLibraryRecursively(AssetViewModel assetViewModel)
        {
            foreach (AssetViewModel child in assetViewModel.Children)
            {
                child.InSelectedLibrary = assetViewModel.IsAnAncestor(child);
                SetInSelectedLibraryRecursively(child);
            }
        }

        /// <summary>
        /// Only items inside user libraries may be deleted; a shipped library is refused before any
        /// disk work.
        /// </summary>
        public void DeleteLibrary(AssetViewModel library)
        {
            if (!library.InUserLibrary)
            {
                throw new LibraryDeleteFailedException(NeverTranslateClass.NeverTranslate("Cannot delete Camtasia Library"));
            }

            var successfulDeletions = new List<AssetViewModel>();
            var unsuccessfulDeletions = new List<AssetViewModel>();
            // Deletion is best effort: items removed before a failure stay removed, and the
            // failures are returned to the caller on the exception.
            DeleteLibraryItemRecursive(library, successfulDeletions, unsuccessfulDeletions);
            if (unsuccessfulDeletions.Any())
            {
                var exception = new LibraryDeleteFailedException();
                exception.UnsuccessfulDeletions.AddRange(unsuccessfulDeletions);
                throw exception;
            }
        }

        /// <summary>
        /// Selects every descendant whose InSelectedLibrary flag is set, and recurses into all
        /// children whatever their flag.
        /// </summary>
        private void SetIsSelectedOnAllChildrenLibraries(AssetViewModel baseAsset)
        {
            foreach (AssetViewModel child in baseAsset.Children)
            {
                if (child.InSelectedLibrary)
                {
                    child.IsSelected = true;
                }
                SetIsSelectedOnAllChildrenLibraries(child);
            }
        }

        /// <summary>
        /// Unlike RenameAssetFolder, there is no asset-extension check here and no extension is
        /// added.
        /// </summary>
        public void RenameLibrary(String oldLibraryPath, String newName)
        {
            var invalidChar = Path.GetInvalidFileNameChars();
            if (newName.Any((c) => invalidChar.Contains(c)))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Cannot rename asset with invalid character"), nameof(newName));
            }

            String oldDiskPath = FullDiskPath(oldLibraryPath);
            _libraryStorage.RenameDirectory(oldDiskPath, newName);
        }
    }
}
