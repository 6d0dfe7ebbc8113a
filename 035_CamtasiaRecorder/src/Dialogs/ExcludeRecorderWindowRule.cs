/*
 * Window filter that accepts every window except one whose title exactly equals the recorder's own
 * name.
 */
using WPFRecorderInteropTypes.DataTypes;

namespace CamtasiaRecorder.Dialogs
{
    public class ExcludeRecorderWindowRule : IRecordWindowRule
    {
        public bool ShouldRecordWindow(WindowInformation window)
        {
            return window.Title != RecorderDefines.RecorderName;
        }
    }
}
