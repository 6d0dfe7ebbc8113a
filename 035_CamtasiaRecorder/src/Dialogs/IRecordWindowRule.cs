using WPFRecorderInteropTypes.DataTypes;

namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    /// Decides whether a window is offered in the window picker.
    /// </summary>
    public interface IRecordWindowRule
    {
        bool ShouldRecordWindow(WindowInformation window);
    }
}
