/*
 * Copies asset folders from a source folder into a library destination, walking each subfolder
 * recursively. Each folder is created under a unique name when its target already exists. Only one
 * localized .assetproj is kept per folder. When a folder's info .json names an asset that the
 * asset finder already knows, the plain content files are hard-linked to that asset's files rather
 * than copied. The current asset name, the running file count and the progress step are instance
 * fields shared across the recursive calls, and the public entry point resets them at the start of
 * each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SharedManagedTypes;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using WPFCommonFiles.Library;
using WPFCommonFiles.Library.Exceptions;
using WPFSharedFiles;
using IUniqueNameCreator = WPFSharedFiles.IUniqueNameCreator;

namespace WPFCamtasia.Library
{
    public class LibraryFileCopier : ILibraryFileCopier, WPFCommonFiles.Library.ILibraryFileCopier
    {
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IGuidHelper _guidHelper;
        private readonly IHardLink _hardLink;
        private readonly IAssetFinder _assetFinder;
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly IAssetNameTranslator _assetNameTranslator;

        /// <summary>
        /// This name is used to label any AssetIOException, and each recursive folder visit
        /// overwrites it.
        /// </summary>
        private string _currentAssetName;
        /// <summary>
        /// This count climbs across every folder of one run and is multiplied by the step increment
        /// to produce each progress report.
        /// </summary>
        private int _fileCount;
        private double _progressStepIncrement;

        public LibraryFileCopier(IDirectory directory, IFile file, IUniqueNameCreator uniqueNameCreator,
            IGuidHelper guidHelper, ILibraryPathProvider libraryPathProvider, IHardLink hardLink,
            IAssetFinder assetFinder, IAssetNameTranslator assetNameTranslator)
        {
            _directory = directory ?? throw new ArgumentNullException("directory");
            _file = file ?? throw new ArgumentNullException("file");
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException("uniqueNameCreator");
            _guidHelper = guidHelper ?? throw new ArgumentNullException("guidHelper");
            _libraryPathProvider = libraryPathProvider ?? throw new ArgumentNullException("libraryPathProvider");
            _hardLink = hardLink ?? throw new ArgumentNullException("hardLink");
            _assetFinder = assetFinder ?? throw new ArgumentNullException("assetFinder");
            _currentAssetName = string.Empty;
            _assetNameTranslator = assetNameTranslator ?? throw new ArgumentNullException("assetNameTranslator");
        }
        
        /// <summary>
        /// A missing source folder is a silent no-op. Otherwise each direct subfolder of
        /// sourceFolder is copied as one asset, and its name is translated first when
        /// translateAssetNames is set.
        /// </summary>
        public async Task CopyAssetsToLibraryFolderAsync(string sourceFolder, string destFolder,
            IProgress<double> progress = null, double existingProgressBeforeOperation = 0.0,
            string cultureCode = "", bool translateAssetNames = false)
        {
            if (!_directory.Exists(sourceFolder))
            {
                return;
            }

            var subFolders = _directory.GetDirectories(sourceFolder);
            // Copy all Asset folders to the destination folder.
            _fileCount = 0;
            // Get all the files in the sourceFolder's subfolders
            var allFilesCount = _directory.GetFiles(sourceFolder, "*", SearchOption.AllDirectories).Length;

            _progressStepIncrement = existingProgressBeforeOperation / allFilesCount;

            foreach (var subFolder in subFolders)
            {
                var folderName = GetCopyDestinationDirectory(subFolder, destFolder, translateAssetNames);
                await CopySubfoldersAsync(subFolder, folderName, progress, existingProgressBeforeOperation, cultureCode, translateAssetNames);
            }
        }
        
        private async Task CopySubfoldersAsync(string sourceFolder, string destFolder,
            IProgress<double> progress = null, double existingProgressBeforeOperation = 0.0,
            string cultureCode = "", bool translateAssetNames = false)
        {
            var sourceDir = new DirectoryInfo(sourceFolder);
            // The folder name is stored without its asset extension, so that error messages show
            // the asset's own name.
            _currentAssetName = LibraryHelper.RemoveAssetFolderExtension(sourceDir.Name);

            // We aren't using MergeNoOverwrite.  We should never be customizing anything here.  We should always have unique names for these folders.
            if (_directory.Exists(destFolder))
            {
                // An existing target gets a new unique directory name, so one asset's files are
                // never merged into another's.
                destFolder = _uniqueNameCreator.GetUniqueDirectory(destFolder, ".asset");
            }
            
            try
            {
                _directory.CreateDirectory(destFolder);
            }
            catch (IOException e)
            {
                // Wrapping the error attaches the name of the asset whose folder could not be
                // created.
                throw new AssetIOException(_currentAssetName, e);
            }

            // Copy Files in sourceFolder to destFolder
            var files = FilterLocalizedAssetproj(_directory.GetFiles(sourceFolder), cultureCode);
            if (files.Any())
            {
                await CopyOrHardLinkAssetAsync(files, destFolder, progress, existingProgressBeforeOperation);
            }
            // Copy Subfolders
            var subFolders = _directory.GetDirectories(sourceFolder);
            foreach (var folder in subFolders)
            {
                // Nested folder names are translated the same way as top-level ones, and each
                // nested folder is then handled by the same steps.
                var folderName = GetCopyDestinationDirectory(folder, destFolder, translateAssetNames);
                // Copy subfolders.
                await CopySubfoldersAsync(folder, folderName, progress, existingProgressBeforeOperation, cultureCode, translateAssetNames);
            }
        }

        /// <summary>
        /// This keeps every non-.assetproj file plus a single .assetproj: the first whose name
        /// without its extension ends with cultureCode, or else the first one found. For example,
        /// with files "a.assetproj", "a_de.assetproj" and "img.png" and culture "de", the result is
        /// "a_de.assetproj" and "img.png". An empty cultureCode matches every name, so the first
        /// .assetproj is kept. The extension check is case-sensitive.
        /// </summary>
        private string[] FilterLocalizedAssetproj(string[] files, string cultureCode)
        {
            var assetProjFiles = files.Where(file => Path.GetExtension(file).Equals(".assetproj"));
            var localizedFile = assetProjFiles.FirstOrDefault(file => Path.GetFileNameWithoutExtension(file).EndsWith(cultureCode));
            if (string.IsNullOrWhiteSpace(localizedFile))
            {
                localizedFile = assetProjFiles.FirstOrDefault();
            }
            return files.Where(file => !Path.GetExtension(file).Equals(".assetproj") || file.Equals(localizedFile)).ToArray();
        }

        /// <summary>
        /// This joins a file or folder's own name onto destFolder, translating that name first when
        /// asked. It serves both folder targets and file targets, and files always pass false.
        /// </summary>
        private string GetCopyDestinationDirectory(string file, string destFolder, bool translateAssetNames)
        {
            var fileName = Path.GetFileName(file);
            if (translateAssetNames)
            {
                fileName = _assetNameTranslator.Translate(fileName);
            }

            return Path.Combine(destFolder, fileName);
        }

        private Guid GetAssetGuid(string infoJsonFile)
        {
            using (var file = _file.Open(infoJsonFile, FileMode.Open))
            using (var streamReader = new StreamReader(file.StreamInstance))
            {
                // A missing or empty "Asset Id", or JSON that parses to null, gives Guid.Empty.
                dynamic items = JsonConvert.DeserializeObject(streamReader.ReadToEnd());
                var assetId = (string) items?["Asset Id"];
                return string.IsNullOrEmpty(assetId) ? Guid.Empty : _guidHelper.GetGuidFromString(assetId);
            }
        }

        private async Task CopyOrHardLinkAssetAsync(string[] files, string destFolder,
            IProgress<double> progress = null, double existingProgressBeforeOperation = 0.0)
        {
            // The first path containing ".json" anywhere in it is taken as the folder's info file.
            // Hard-linking is chosen only when that file's asset id resolves to an asset already
            // in the library.
            var infoJsonFile = files.Where(x => x.Contains(".json"))?.FirstOrDefault();
            var shouldHardLinkAssets = false;
            var assetToLinkPath = string.Empty;
            if (infoJsonFile != null)
            {
                assetToLinkPath = GetAssetToLinkPath(infoJsonFile);
                shouldHardLinkAssets = !String.IsNullOrEmpty(assetToLinkPath);
            }
            foreach (var file in files)
            {
                try
                {
                    // The count is raised before the copy, so the progress reported after each
                    // file includes that file.
                    _fileCount++;
                    var dest = GetCopyDestinationDirectory(file, destFolder, false);
                    if (shouldHardLinkAssets)
                    {
                        await HardLinkAssetsAsync(file, assetToLinkPath, dest);
                    }
                    else
                    {
                        await _file.CopyAsync(file, dest);
                    }
                    var progressIncrement = _fileCount * _progressStepIncrement;
                    progress?.Report(existingProgressBeforeOperation + progressIncrement);
                }
                catch (IOException e)
                {
                    // An IOException from either copying or linking is rethrown with the current
                    // asset's name, and the remaining files in the folder are skipped.
                    throw new AssetIOException(_currentAssetName, e);
                }
            }
        }

        private async Task HardLinkAssetsAsync(string file, string assetToLinkPath, string dest)
        {
            string existingFilePath;
            // The project and info files are copied so that the new asset has its own editable
            // copies. Every other file becomes a hard link to the same-named file in the existing
            // asset's folder.
            var validExtensions = new List<string>(4);
            validExtensions.Add(".assetproj");
            validExtensions.Add(".json");
            validExtensions.Add(".assetproj".ToUpper());
            validExtensions.Add(".json".ToUpper());
            var fileExtension = Path.GetExtension(file);
            if (validExtensions.Contains(fileExtension))
            {
                await _file.CopyAsync(file, dest);
            }
            else
            {
                var fileName = Path.GetFileName(file);
                existingFilePath = Path.Combine(assetToLinkPath, fileName);
                // CreateHardLink takes the new link path first and the existing file second. It is
                // synchronous, so it is run on the thread pool to keep this method awaitable.
                await Task.Run(()=> _hardLink.CreateHardLink(dest, existingFilePath));
            }
        }

        private string GetAssetToLinkPath(string infoJsonFile)
        {
            var assetId = GetAssetGuid(infoJsonFile);

            // Guid.Empty is still passed to the finder, and any miss ends as an empty string.
            return FindAssetPathWithAssetId(assetId);
        }

        private string FindAssetPathWithAssetId(Guid assetId)
        {
            var assetWithGuid = _assetFinder.FindAssetWithAssetId(assetId);
            if (assetWithGuid != null)
            {
                // The found asset's path is built under the library root from its FullItemName. An
                // empty result tells the caller to copy the files rather than link them.
                return Path.Combine(_libraryPathProvider.FilePath, assetWithGuid.FullItemName);
            }

            return string.Empty;
        }
    }
}
