using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Creates the bridge window for a view model.
    /// </summary>
    public interface IBridgeWindowFactory
    {
        IWindow CreateWindow(IBridgeViewModel bridgeViewModel);
    }
}
