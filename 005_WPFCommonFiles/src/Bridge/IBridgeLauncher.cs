using InteropDependencies;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Opens the bridge on a media file, a pair of screen and camera files, or media of the
    /// timeline.
    /// </summary>
    public interface IBridgeLauncher
    {
        void Launch(BridgeInitiatorId bridgeInitiatorId, string mediaFilePath);

        void LaunchForRevMedia(ObjectId mediaId);

        void LaunchForMultiFiles(BridgeInitiatorId bridgeInitiatorId, string screenFile, string cameraFile);
    }
}
