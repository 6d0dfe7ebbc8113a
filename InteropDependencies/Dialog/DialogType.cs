namespace InteropDependencies.Dialog
{
    /// <summary>
    /// The dialogs the engine asks managed code to show.
    /// </summary>
    public enum DialogType
    {
        ImportCaptionFromRecording,
        CannotUpgradeCamtasiaRecording
    }
}
