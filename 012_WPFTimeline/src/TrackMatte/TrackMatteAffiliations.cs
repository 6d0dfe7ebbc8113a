namespace WPFTimeline.TrackMatte
{
    /// <summary>
    /// Role of a track in a track matte, held by ITrackViewModel.TrackMatteAffiliation.
    /// </summary>
    public enum TrackMatteAffiliations
    {
        /// <summary>Track is neither a matte nor is being matted</summary>
        Unaffiliated,
        /// <summary>Track is a matte</summary>
        MatteApplied,
        /// <summary>Track is being matted</summary>
        MatteAffected
    }
}
