/*
 * Declares one operation that acts on the asset project file at a given path.
 */
namespace WPFCamtasia.Library.Library30Upgrading
{
    public interface ILibrary30AssetUpgrader
    {
        void ConvertToRelativePathInSourceBin(string assetProjPath);
    }
}
