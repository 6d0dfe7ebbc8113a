/*
 * Settable string for the last used microphone.
 */
namespace WPFCamtasia.VoiceNarration
{
    public interface IVoiceNarrationConfig
    {
        string LastUsedMic { get; set; }
    }
}
