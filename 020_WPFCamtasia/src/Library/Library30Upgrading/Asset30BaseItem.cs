/*
 * Defines the shared base for items of an upgraded asset tree: each item names the folder it
 * occupies, a display name, and how it copies itself beneath a target directory. Subclasses call
 * CreateFolderForAsset first in their CopyTo. It joins the target directory with the item's folder
 * name, rejects a name that would land outside that directory, creates the folder through the
 * storage abstraction and returns its path for the subclass to fill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using InteropDependencies.AssetLibrary;
using SharedManagedTypes.IOHelpers;
using WPFCommonFiles.Library.Exceptions;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public abstract class Asset30BaseItem
    {
        /// <summary>
        /// Collaborators are passed on every call rather than stored, so one item tree can be
        /// copied with whatever storage, gate and upgrader the caller supplies.
        /// </summary>
        public abstract void CopyTo(IEnumerable<Asset30Info> assetInformation, string directoryToPutAsset, IHardDriveStorage hardDriveStorage, IAssetLibraryGate assetLibraryGate, ILibrary30AssetUpgrader library30AssetUpgrader);
        public abstract string AssetsFolderName();
        public abstract string AssetsDisplayName();

        public string CreateFolderForAsset(string directoryToPutAsset, IHardDriveStorage hardDriveStorage)
        {
            var folderStorage = CombineInsideFolder(directoryToPutAsset, AssetsFolderName());
            hardDriveStorage.CreateNewFolder(folderStorage);
            return folderStorage;
        }

        /// <summary>
        /// Both paths are made absolute and stripped of trailing separators before comparing, so
        /// "C:\Out\" and "C:\Out" count as the same base; e.g. base "C:\Out" with name "..\x"
        /// resolves to "C:\x" and throws IOException.
        /// </summary>
        private static string CombineInsideFolder(string baseFolder, string name)
        {
            var combined = Path.Combine(baseFolder, name);
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                               .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var combinedFull = Path.GetFullPath(string.IsNullOrEmpty(combined) ? "." : combined)
                                   .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // The extra separator keeps a sibling such as "C:\Output" from passing as inside
            // "C:\Out"; the equality branch admits a name like "." that resolves to the base
            // itself, and case is ignored in both checks.
            if (!string.Equals(combinedFull, baseFull, StringComparison.OrdinalIgnoreCase) &&
                !combinedFull.StartsWith(baseFull + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("The folder name '" + name + "' does not resolve to a location inside '" + baseFolder + "'.");
            }
            return combined;
        }
    }
}
