/*
 * Media panel tabs 0 to 2: MediaBin, AssetService, then Library.
 */
namespace WPFCamtasia.ViewModel
{
    public enum MediaBinTab
    {
        MediaBin = 0,
        AssetService,
        Library
    }
}
