namespace InteropDependencies.Production
{
    /// <summary>
    /// Why a project file cannot be exported in a batch; NoError when it can.
    /// </summary>
    public enum BatchError
    {
        NoError,
        InvalidCamtasiaProject,
        EditorVersionMismatch,
        MaximumAllowedDurationExceeded,
        ExportSourceMissing,
        ProjectHasInteractiveFeatures
    }
}
