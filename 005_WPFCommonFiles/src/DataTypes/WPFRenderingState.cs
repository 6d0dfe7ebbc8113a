/*
 * Progress of WPF rendering: not started, started or finished.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum WPFRenderingState
    {
        RenderingNotStarted,
        RenderingStarted,
        RenderingFinished
    }
}
