/*
 * Result of a project load: success, canceled, or could not start.
 */
namespace WPFCamtasia.Project
{
    public enum ProjectLoadResult
    {
        Success,
        Canceled,
        CouldNotStart
    }
}
