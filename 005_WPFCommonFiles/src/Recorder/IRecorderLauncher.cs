/*
 * Two launch calls that take a parameter string; only LaunchRecorder returns a bool.
 */
namespace WPFCommonFiles.Recorder;

public interface IRecorderLauncher
{
    bool LaunchRecorder(string parameters);
    void LaunchRecorderFromEditor(string parameters);
}
