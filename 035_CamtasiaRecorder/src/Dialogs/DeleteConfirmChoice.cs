namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    /// Whether a recording whose save was cancelled is deleted.
    /// </summary>
    public enum DeleteConfirmChoice
    {
        Delete,
        DoNotDelete
    }
}
