/*
 * Declares the settings the recorder reads and writes: on/off flags, an integer delay, and
 * microphone, camera and screen configs, filled by Load and stored by Save.
 */
namespace CamtasiaRecorder.Config
{
    /// <summary>
    /// The recorder's settings kept in the registry.
    /// </summary>
    public interface IRecorderConfig
    {
        bool IsBridgeEnabled { get; set; }
        bool RecordSystemAudio { get; set; }
        int DelayMSAfterMask { get; set; }
        MicrophoneConfig MicrophoneConfig { get; set; }
        CameraConfig CameraConfig { get; set; }
        ScreenConfig ScreenConfig { get; set; }
        bool HiddenMode { get; set; }
        void Load();
        void Save();
    }
}
