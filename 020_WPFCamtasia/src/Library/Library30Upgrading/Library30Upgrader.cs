/*
 * Upgrades an unzipped Library30 directory in which each subfolder holds one asset project and a
 * single package file describes every asset. Import30Library reads the package through the info
 * provider, matches each asset project to its info record, and groups the resulting nodes into one
 * level of folders taken from the description text before a backslash. It then creates the output
 * folder and passes the tree and the info records to the copier, which reports progress. Storage,
 * info provider and copier are injected and must be non-null.
 */
using InteropDependencies.AssetLibrary;
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WPFCommonFiles.Library;
using Asset30Info = InteropDependencies.AssetLibrary.Asset30Info;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class Library30Upgrader : ILibrary30Upgrader
    {
        private readonly ILibraryStorage _libraryStorage;
        private readonly ILibrary30AssetCopier _library30AssetCopier;
        private readonly ILibrary30InfoProvider _library30InfoProvider;

        public Library30Upgrader(ILibraryStorage libraryStorage, ILibrary30AssetCopier library30AssetCopier, ILibrary30InfoProvider library30InfoProvider)
        {
            // Each dependency is checked here so later calls never meet a null collaborator.
            _libraryStorage = libraryStorage ?? throw new ArgumentNullException("libraryStorage");
            _library30AssetCopier = library30AssetCopier ?? throw new ArgumentNullException("library30AssetCopier");
            _library30InfoProvider = library30InfoProvider ?? throw new ArgumentNullException("library30InfoProvider");
        }

        public void UpgradeLibrary30ToLatest(string unzippedLibrary30Directory, string directoryToPutUpgradedAssets, IProgress<double> progress)
        {
            Import30Library(unzippedLibrary30Directory, directoryToPutUpgradedAssets, progress);
        }

        private void Import30Library(string unzipedLibrary30Directory, string directoryToPutUpgradedAssets, IProgress<double> progress)
        {
            // Every subdirectory counts as one asset folder; First throws
            // InvalidOperationException when no file matches LibpkgMatcher, and any further
            // matches are ignored.
            string[] assetFolders = _libraryStorage.GetSubDirectories(unzipedLibrary30Directory);
            string libPkg = _libraryStorage.GetFiles(unzipedLibrary30Directory, LibraryDefines.LibpkgMatcher).First();
            IEnumerable<Asset30Info> assetInfos = _library30InfoProvider.ReadLibPkgFile(libPkg);

            // The tree is built before the output folder is created, so a missing asset project or
            // info record stops the upgrade before anything is written.
            List<Asset30BaseItem> libraryAssets = BuildAssetTree(assetFolders, assetInfos);

            _libraryStorage.CreateNewFolder(directoryToPutUpgradedAssets);
            _library30AssetCopier.CopyOverAssets(libraryAssets, assetInfos, directoryToPutUpgradedAssets, progress);
        }

        private List<Asset30BaseItem> BuildAssetTree(string[] assetFolders, IEnumerable<Asset30Info> assetInfos)
        {
            List<Asset30BaseItem> tree = new List<Asset30BaseItem>();
            // Keys ignore case, so descriptions starting "Intros\" and "intros\" land in one
            // folder, named by whichever came first.
            Dictionary<string, Asset30Folder> HashTableOfFolders = new Dictionary<string, Asset30Folder>(StringComparer.InvariantCultureIgnoreCase);

            foreach (string assetFolder in assetFolders)
            {
                // First throws if a subfolder holds no file matching AssetProjMatcher.
                string assetProj = _libraryStorage.GetFiles(assetFolder, LibraryDefines.AssetProjMatcher).First();
                Asset30Info info = LookupAssetInfoUsingAssetProj(assetProj, assetInfos);

                string folderName = GetFolderName(info.AssetDescription);
                string displayName = GetDisplayName(info.AssetDescription, assetProj);

                Asset30Node node = new Asset30Node(assetProj, displayName);

                // An empty folder name means the node sits at the top level of the tree beside the
                // folders.
                if (!String.IsNullOrEmpty(folderName))
                {
                    if (HashTableOfFolders.ContainsKey(folderName))
                    {
                        // Folders are added to the tree only on creation, so the tree keeps the
                        // order in which each folder was first seen.
                        HashTableOfFolders[folderName].AddChildren(new List<Asset30BaseItem> { node });
                    }
                    else
                    {
                        Asset30Folder folder = new Asset30Folder(folderName);
                        HashTableOfFolders.Add(folderName, folder);
                        folder.AddChildren(new List<Asset30BaseItem> { node });
                        tree.Add(folder);
                    }
                }
                else
                {
                    tree.Add(node);
                }
            }

            return tree;
        }

        private string GetFolderName(string assetDescription)
        {
            // "Intros\Logo" splits into two parts and gives "Intros"; "Logo" or "A\B\C" gives an
            // empty name, so only a single backslash produces a folder.
            string[] splitFolder = assetDescription.Split('\\');
            if (splitFolder.Length != 2)
            {
                return String.Empty;
            }

            return splitFolder[0];
        }

        private string GetDisplayName(string assetDescription, string assetProj)
        {
            string name = String.Empty;

            // "Intros\Logo" gives "Logo" and "Logo" gives "Logo"; three or more parts, or an empty
            // part as in "Intros\", fall through to the file-name fallback.
            string[] splitFolder = assetDescription.Split('\\');
            if (splitFolder.Length == 2)
            {
                name = splitFolder[1];
            }
            else if (splitFolder.Length == 1)
            {
                name = splitFolder[0];
            }

            if (String.IsNullOrEmpty(name))
            {
                name = Path.GetFileNameWithoutExtension(assetProj);
            }

            return name;
        }

        private Asset30Info LookupAssetInfoUsingAssetProj(string assetProj, IEnumerable<Asset30Info> assetInfos)
        {
            if (String.IsNullOrEmpty(assetProj))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("assetProj argument should not be null or empty"));
            }

            // For an asset project at C:\tmp\Asset1\proj.x the matcher is "Asset1\proj.x", and the
            // first info record whose full path ends with it, ignoring case, is used.
            string assetFileName = Path.GetFileName(assetProj);
            string assetFolderName = Path.GetFileName(Path.GetDirectoryName(assetProj));
            string assetProjMatcher = Path.Combine(assetFolderName, assetFileName);

            Asset30Info info = assetInfos.FirstOrDefault(info => info.AssetFullPathFileName.EndsWith(assetProjMatcher, StringComparison.InvariantCultureIgnoreCase));
            if (info == null)
            {
                // A missing record aborts the whole import rather than skipping the asset.
                throw new InvalidDataException(NeverTranslateClass.NeverTranslate(assetProjMatcher + " from the unzipped .libzip was not found in the .libpkg xml file"));
            }

            return info;
        }
    }
}
