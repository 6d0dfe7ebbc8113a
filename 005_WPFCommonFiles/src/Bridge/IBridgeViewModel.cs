using InteropDependencies;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// The bridge window's view model, as its launcher drives it.
    /// </summary>
    public interface IBridgeViewModel
    {
        bool CreateProjectFromFile(IBridgeInitiator bridgeInitiator, string mediaFilePath);

        bool CreateProjectFromMultiFiles(IBridgeInitiator bridgeInitiator, string screenFile, string cameraFile);

        bool CreateProjectFromRevMedia(IBridgeInitiator bridgeInitiator, ObjectId mediaId);

        void OnBridgeClosing();

        void WrapUpForNewBridge();
    }
}
