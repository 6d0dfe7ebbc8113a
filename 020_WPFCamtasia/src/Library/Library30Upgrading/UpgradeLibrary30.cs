/*
 * Converts a 3.0 asset library into the current layout by writing its assets into a target
 * directory. When the unzipped directory contains View.xml, the tree and asset details are read
 * from the path provider's 3.0 directory. Otherwise the tree is rebuilt from the unzipped asset
 * folders and the .libpkg file, with each asset description supplying an optional folder and a
 * display name. Both routes create the target folder and hand the tree, the asset details and the
 * progress reporter to the asset copier. Every injected service is checked for null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SystemInterface.IO;
using WPFCamtasia.Library.LibraryItemsTreeView;
using WPFCommonFiles.Library;
using NeverTranslateNS;
using Asset30Info = InteropDependencies.AssetLibrary.Asset30Info;

namespace WPFCamtasia.Library.Library30Upgrading
{
    /// <summary>
    /// Represents everything necessary to upgrade a 3.0 library zip file to the latest library zip format.  Cleans up the 3.0 library and returns item images
    /// so there is no reference to 3.0 library when upgraded.
    /// </summary>
    public class UpgradeLibrary30 : IUpgradeLibrary30
    {
        private readonly ILibraryPathProvider _libraryPathProvider;
        private readonly ILibraryStorage _libraryStorage;
        private readonly IFile _file;
        private readonly ILibrary30AssetCopier _library30AssetCopier;
        private readonly ILibrary30InfoProvider _library30InfoProvider;

        public UpgradeLibrary30(ILibraryPathProvider libraryPathProvider, ILibraryStorage libraryStorage, IFile file, ILibrary30AssetCopier library30AssetCopier,
            ILibrary30InfoProvider library30InfoProvider)
        {
            if (libraryPathProvider == null)
            {
                throw new ArgumentNullException("libraryPathProvider");
            }
            if (libraryStorage == null)
            {
                throw new ArgumentNullException("libraryStorage");
            }
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            if (library30AssetCopier == null)
            {
                throw new ArgumentNullException("library30AssetCopier");
            }
            if (library30InfoProvider == null)
            {
                throw new ArgumentNullException("library30InfoProvider");
            }

            _libraryPathProvider = libraryPathProvider;
            _libraryStorage = libraryStorage;
            _file = file;
            _library30AssetCopier = library30AssetCopier;
            _library30InfoProvider = library30InfoProvider;
        }

        public void UpgradeLibrary30ToLatest(string unzippedLibrary30Directory, string directoryToPutUpgradedAssets, IProgress<double> progress)
        {
            // The presence of View.xml decides the route: migrate the existing 3.0 library, or
            // import the unzipped package.
            string viewXmlFullPath = Path.Combine(unzippedLibrary30Directory, "View.xml");

            if (_file.Exists(viewXmlFullPath))
            {
                MigrateExistingLibrary30(directoryToPutUpgradedAssets, progress);
            }
            else
            {
                Import30Library(unzippedLibrary30Directory, directoryToPutUpgradedAssets, progress);
            }
        }


        private void MigrateExistingLibrary30(string directoryToPutUpgradedAssets, IProgress<double> progress)
        {
            // The unzipped directory is not consulted on this route: View.xml supplies the tree
            // and Lib.xml supplies the asset details.
            string library30Directory = _libraryPathProvider.Library30Directory; //read from current library, subdirectories are asset folders
            _libraryStorage.CreateNewFolder(directoryToPutUpgradedAssets);

            Library30TreeView library30TreeView = Library30TreeView.ReadViewXmlFile(Path.Combine(library30Directory, "View.xml"), _file);
            List<Asset30Info> library30Infos = _library30InfoProvider.ReadLibXmlFile(Path.Combine(library30Directory, "Lib.xml"));

            _library30AssetCopier.CopyOverAssets(library30TreeView.Asset30Items, library30Infos, directoryToPutUpgradedAssets, progress);
        }


        private void Import30Library(string unzipedLibrary30Directory, string directoryToPutUpgradedAssets, IProgress<double> progress)
        {
            // Each subdirectory is treated as one asset. The first file matching the libpkg
            // pattern supplies all asset details, and First throws when none exists.
            string[] assetFolders = _libraryStorage.GetSubDirectories(unzipedLibrary30Directory);
            string libPkgFullName = _libraryStorage.GetFiles(unzipedLibrary30Directory, LibraryDefines.LibpkgMatcher).First();
            List<Asset30Info> library30Infos = _library30InfoProvider.ReadLibPkgFile(libPkgFullName); //read from unzipped library, asset folders are not used
            // The tree is built before the target folder is created, so a lookup failure leaves no
            // new folder behind.
            List<Asset30BaseItem> library30TreeItems = BuildAssetTree(assetFolders, library30Infos);

            _libraryStorage.CreateNewFolder(directoryToPutUpgradedAssets);
            _library30AssetCopier.CopyOverAssets(library30TreeItems, library30Infos, directoryToPutUpgradedAssets, progress);
        }


        private List<Asset30BaseItem> BuildAssetTree(string[] assetFolders, List<Asset30Info> assetInfos)
        {
            List<Asset30BaseItem> rootTreeViewItems = new List<Asset30BaseItem>();
            // Folder names compare case-insensitively, so Intros\A and intros\B share one folder
            // node, named after the first spelling seen.
            Dictionary<string, Asset30Folder> foldersList = new Dictionary<string, Asset30Folder>(StringComparer.InvariantCultureIgnoreCase);

            foreach (string assetFolder in assetFolders)
            {
                string[] files = _libraryStorage.GetFiles(assetFolder, LibraryDefines.AssetProjMatcher);
                // Only the first asset project file in each folder is used.
                string fullAssetProjFileName = files.First();

                Asset30Info matchingAssetInfo = LookupAssetInfoUsingAssetProj(fullAssetProjFileName, assetInfos);

                string folderName = GetFolderName(matchingAssetInfo.AssetDescription);
                string displayName = GetDisplayName(matchingAssetInfo.AssetDescription, fullAssetProjFileName);

                Asset30BaseItem itemToInsert = new Asset30Node(fullAssetProjFileName, displayName);

                // Assets without a folder go straight to the root. The others are grouped under
                // one node per folder name, which is added to the root once, at the position of
                // its first asset.
                if (string.IsNullOrEmpty(folderName))
                {
                    rootTreeViewItems.Add(itemToInsert);
                    continue;
                }

                if (foldersList.ContainsKey(folderName))
                {
                    foldersList[folderName].AddChildren(new List<Asset30BaseItem> { itemToInsert });
                 }
                else
                {
                    Asset30Folder folder = new Asset30Folder(folderName);

                    foldersList.Add(folderName, folder);
                    folder.AddChildren(new List<Asset30BaseItem> { itemToInsert });

                    rootTreeViewItems.Add(folder);
                }
            }

            return rootTreeViewItems;
        }


        private string GetFolderName(string assetDescription)
        {
            string[] componentsArray = assetDescription.Split('\\');
            // Only exactly one backslash yields a folder: A\B gives A, while B or A\B\C give an
            // empty name and the asset lands at the root.
            if (componentsArray.Length != 2) // No \, no folder name
            {
                return string.Empty;
            }
            else
            {
                return componentsArray[0];
            }
        }


        private string GetDisplayName(string assetDescription, string assetProj)
        {
            var displayName = string.Empty;
            string[] componentsArray = assetDescription.Split('\\');
            // For example, Intros\Title gives Title and Title gives Title. A\B\C, Folder\ or an
            // empty description fall back to the asset project's file name without its extension.
            if (componentsArray.Length == 2)
            {
                displayName = componentsArray[1];
            }
            else if (componentsArray.Length == 1)
            {
                displayName = componentsArray[0];
            }
            if (string.IsNullOrEmpty(displayName)) //Get display name from asset proj file name
            {
                displayName = Path.GetFileNameWithoutExtension(assetProj);
                return displayName;
            }

            return displayName;
        }


        private Asset30Info LookupAssetInfoUsingAssetProj(string assetProj, List<Asset30Info> assetInfos)
        {
            if (string.IsNullOrEmpty(assetProj))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("assetProj argument should not be null or empty"));
            }

            // Matching uses the parent folder plus the file name; for example,
            // D:\Lib\Asset1\item.file gives Asset1\item.file. This is compared case-insensitively
            // with the end of each recorded path, and the first match wins.
            var fileName = Path.GetFileName(assetProj);
            var folderName = Path.GetFileName(Path.GetDirectoryName(assetProj));
            var assetProjMatcher = Path.Combine(folderName, fileName);

            Asset30Info matchingAsset30Info = assetInfos.FirstOrDefault(info => info.AssetFullPathFileName.EndsWith(assetProjMatcher, StringComparison.InvariantCultureIgnoreCase));
            // A missing match aborts the whole import with InvalidDataException.
            if (matchingAsset30Info == null)
            {
                throw new InvalidDataException(NeverTranslateClass.NeverTranslate(string.Format("{0} from the unzipped .libzip was not found in the .libpkg xml file", assetProjMatcher)));
            }

            return matchingAsset30Info;
        }
    }
}
