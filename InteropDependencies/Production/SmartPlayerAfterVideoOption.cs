namespace InteropDependencies.Production
{
    /// <summary>
    /// What the interactive player does when the video ends.
    /// </summary>
    public enum SmartPlayerAfterVideoOption
    {
        Stop,
        StopWithReplayButton,
        LoopPlayback,
        GoToUrl
    }
}
