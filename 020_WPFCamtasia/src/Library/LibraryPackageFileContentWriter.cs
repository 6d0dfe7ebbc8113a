/*
 * Writes a library package's contents to a file by forwarding the path and library version
 * unchanged to the asset library gate, which does the writing. The class adds only a null check on
 * that dependency.
 */
using System;
using InteropDependencies.AssetLibrary;

namespace WPFCamtasia.Library
{
    public class LibraryPackageFileContentWriter: ILibraryPackageFileContentWriter
    {
        private readonly IAssetLibraryGate _assetLibraryGate;

        public LibraryPackageFileContentWriter(IAssetLibraryGate assetLibraryGate)
        {
            _assetLibraryGate = assetLibraryGate  ?? throw new ArgumentNullException(nameof(assetLibraryGate));
        }

        public void  WritePackageFileContents(string filePath, string libraryVersion)
        {
            _assetLibraryGate.WritePackageFileContents(filePath, libraryVersion);
        }
    }
}
