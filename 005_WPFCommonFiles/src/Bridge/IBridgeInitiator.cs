using InteropDependencies;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// What the program that started the bridge does when the user starts over, edits in the
    /// editor, or the media is done with or fails to load.
    /// </summary>
    public interface IBridgeInitiator
    {
        BridgeInitiatorId InitiatorId { get; set; }

        void StartOver();

        void Cleanup(string mediaFilePath);

        void HandleFailureLoadingMedia(string mediaFilePath);

        void EditInCamtasia(ObjectId mediaId);
    }
}
