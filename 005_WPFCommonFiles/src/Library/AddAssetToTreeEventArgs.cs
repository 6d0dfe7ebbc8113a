/*
 * Event data carrying an asset's basic properties, a root asset view model, and a settable Result
 * view model.
 */
using System;
using InteropDependencies.AssetLibrary;

namespace WPFCommonFiles.Library
{
    public class AddAssetToTreeEventArgs : EventArgs
    {
        public ILibraryAssetBasicProperty AssetBasicProperty { get; set; }
        public AssetViewModel RootAsset { get; set; }
        public AssetViewModel Result { get; set; }
    }
}
