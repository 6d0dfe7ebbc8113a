/*
 * Reasons the output folder could not be listed while picking a path.
 */
namespace WPFCamtasia.Batch
{
    public enum BatchOutputLocationError
    {
        NoError,
        IOException,
        UnauthorizedAccessException
    }
}
