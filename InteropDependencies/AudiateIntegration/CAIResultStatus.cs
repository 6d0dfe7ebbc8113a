namespace InteropDependencies.AudiateIntegration
{
    /// <summary>
    /// How applying an edit list from the external editor ended.
    /// </summary>
    public enum CAIResultStatus
    {
        Success,
        Failure,
        ProjectFileMissing,
        ProjectParsingError,
        ProjectInvalidWarning
    }
}
