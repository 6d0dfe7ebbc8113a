/*
 * Startup placement choices for a window: leave it as it is, or center it on the screen.
 */
namespace WPFSharedFiles.DpiAware
{
    public enum DpiAwareWindowStartupLocation
    {
        DoNothing,
        CenterScreen
    }
}
