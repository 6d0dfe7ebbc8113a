/*
 * Represents a folder in the asset tree. Its CopyTo creates a subfolder named after FolderName and
 * then hands that subfolder to each child's CopyTo, so nested folders and nodes are written as a
 * matching directory tree on disk.
 */
using System.Collections.Generic;
using InteropDependencies.AssetLibrary;
using SharedManagedTypes.IOHelpers;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class Asset30Folder : Asset30BaseItem
    {
        /// <summary>
        /// Children keep insertion order; AddChildren appends without removing duplicates, and a
        /// duplicate is copied twice into the same place.
        /// </summary>
        public List<Asset30BaseItem> Children { get; } = new List<Asset30BaseItem>();

        public Asset30Folder(string folderName)
        {
            FolderName = folderName;
        }

        public void AddChildren(IEnumerable<Asset30BaseItem> items)
        {
            Children.AddRange(items);
        }

        public string FolderName { get; private set; }

        public override string AssetsFolderName()
        {
            return FolderName;
        }

        public override string AssetsDisplayName()
        {
            return FolderName;
        }

        public override void CopyTo(IEnumerable<Asset30Info> assetInformation, string directoryToPutAsset, IHardDriveStorage hardDriveStorage, IAssetLibraryGate assetLibraryGate, ILibrary30AssetUpgrader library30AssetUpgrader)
        {
            // The folder must exist before the loop, because each child creates its own folder
            // inside this one.
            var folderForAsset = CreateFolderForAsset(directoryToPutAsset, hardDriveStorage);

            foreach (var child in Children)
            {
                child.CopyTo(assetInformation, folderForAsset, hardDriveStorage, assetLibraryGate, library30AssetUpgrader);
            }
        }
    }
}
