namespace WPFCamtasia.ErrorHandling
{
    /// <summary>
    /// The buttons an error dialog shows.
    /// </summary>
    public enum DialogButtonTypes
    {
        Ok,
        OkCancel,
        YesNo
    }
}
