namespace InteropDependencies.AudioSynchronizer
{
    /// <summary>
    /// How an audio sync ended. The callers name some outcomes two ways; such names share one value.
    /// </summary>
    public enum AudioSyncFinishedStatus
    {
        Success,
        UserCancelled,
        Cancel = UserCancelled,
        /// <summary>
        /// No matching audio was found in time.
        /// </summary>
        AnalysisTimedOut,
        NoMatch = AnalysisTimedOut,
        /// <summary>
        /// A match was found, but it needs a start time before zero.
        /// </summary>
        MatchFailedNegativeStartTimeNotAllowed,
        NegativeResult = MatchFailedNegativeStartTimeNotAllowed,
        FinishedWithError
    }
}
