/*
 * Declares a contract that yields a Size from an asset dimension string and project path.
 */
using System.Windows;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public interface ILibrary30AssetDimensions
    {
        Size GetAssetDimensions(string assetDimension, string assetProjPath);
    }
}
