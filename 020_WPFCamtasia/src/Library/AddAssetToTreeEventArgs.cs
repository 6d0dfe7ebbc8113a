/*
 * Event data with three settable properties: an asset's basic properties, a root AssetViewModel
 * and a Result AssetViewModel.
 */
using System;
using WPFCamtasia.ViewModel;

using InteropDependencies.AssetLibrary;
namespace WPFCamtasia.Library
{
    public class AddAssetToTreeEventArgs : EventArgs
    {
        public ILibraryAssetBasicProperty AssetBasicProperty { get; set; }
        public AssetViewModel RootAsset { get; set; }
        public AssetViewModel Result { get; set; }
    }
}
