/*
 * Analytics hooks, one per fly-out action: three launches and the expander opening.
 */
namespace WPFCamtasia.Recorder
{
    public interface IRecorderFlyOutAnalytics
    {
        void LaunchedSnagit();
        void LaunchedAudiate();
        void LaunchedRecorder();
        void ExpanderUnfurled();
    }
}
