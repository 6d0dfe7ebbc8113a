/*
 * Declares two recorder-launch operations; only LaunchRecorder returns a bool.
 */
namespace WPFCamtasia.Recorder
{
    public interface IRecorderLauncher
    {
        bool LaunchRecorder();
        void LaunchRecorderFromEditor();
    }
}
