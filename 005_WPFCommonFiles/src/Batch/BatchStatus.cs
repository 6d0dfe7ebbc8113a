namespace WPFCommonFiles.Batch
{
    /// <summary>
    /// Where one queued item of the batch export stands.
    /// </summary>
    public enum BatchStatus
    {
        Ready,
        Validating,
        InProcess,
        Finished,
        Canceled,
        Error,
        Warning
    }
}
