namespace FeatureSwitching
{
    /// <summary>
    /// Static Named strings used to identify a recorder feature.  THE VALUES IN THIS CLASS ARE UNIQUE BUT THE STRING VALUES ARE NOT.
    /// </summary>
    public static class RecorderFeatureSwitchNames
    {
        /// <summary>
        /// Debug menu in CamRecorder.
        /// </summary>
        public static string? DebugMenu { get; private set; }

        /// <summary>
        /// Window Size resize/fullscreen two-way door.
        /// </summary>
        public static string? WindowResizeOptions { get; private set; }
    }
}
