namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    /// Whether the temporary storage folder is kept on cloud storage or set back.
    /// </summary>
    public enum ChangeTemporaryLocationChoice
    {
        Change,
        Cancel
    }
}
