namespace InteropDependencies.Bridge
{
    /// <summary>
    /// The result of making a project from recorded media in the bridge window.
    /// </summary>
    public enum BridgeCreateProjectStatus
    {
        Success,
        FailedLoadingMedia,
        FailedCreatingProject
    }
}
