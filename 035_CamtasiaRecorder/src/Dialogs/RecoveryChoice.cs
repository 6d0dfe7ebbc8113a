namespace CamtasiaRecorder.Dialogs
{
    /// <summary>
    /// What the user chose for a recording left over from a crash.
    /// </summary>
    public enum RecoveryChoice
    {
        Recover,
        Ignore,
        Delete
    }
}
