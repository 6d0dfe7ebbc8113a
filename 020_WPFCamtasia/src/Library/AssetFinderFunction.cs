using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// function prototype for evaluating whether an AssetViewModel matches (or
    /// otherwise is to be returned by the caller).
    /// </summary>
    public delegate bool AssetFinderFunction(AssetViewModel assetVM);
}
