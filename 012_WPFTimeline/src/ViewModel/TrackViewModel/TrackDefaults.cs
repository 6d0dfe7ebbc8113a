namespace WPFTimeline.ViewModel.TrackViewModel
{
    /// <summary>
    /// Track size constants in pixels; MinimumHeight is at most MaximumHeight, so a clamp between
    /// them is always valid.
    /// </summary>
    public static class TrackDefaults
    {
        /// <summary>
        /// The starting height when a track is first initialized.
        /// </summary>
        public const double InitialTrackHeight = 78;
        /// <summary>
        /// The starting width when a track is first initialized.
        /// </summary>
        public const double InitialTrackWidth = 134;

        /// <summary>
        /// The increment or decrement amount from the
        /// height of a track.
        /// </summary>
        public const double DeltaTrackHeight = 20;
        /// <summary>
        /// The smallest track height allowed.
        /// 
        /// This ensures that the lock and eye icons fit within their designated areas.
        /// </summary>
        public const double MinimumHeight = 29;

        /// <summary>
        /// The maximum size a track height can become.
        /// </summary>
        public const double MaximumHeight = 400;
    }
}
