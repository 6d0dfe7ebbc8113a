/*
 * States a queued batch item moves through, from validation to export.
 */
namespace WPFCamtasia.Batch
{
    public enum BatchStatus
    {
        Ready,
        InProcess,
        Finished,
        Canceled,
        Error,
        Warning,
        Validating
    }
}
