namespace WPFCommonFiles.Batch
{
    /// <summary>
    /// Why the output folder of a queued item can't be used.
    /// </summary>
    public enum BatchOutputLocationError
    {
        NoError,
        IOException,
        UnauthorizedAccessException
    }
}
