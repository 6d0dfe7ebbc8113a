/*
 * Single-method contract for starting the recorder.
 */
namespace WPFCamtasia.Interfaces
{
    public interface IRecorderLauncher
    {
        void LaunchRecorder();
    }
}
