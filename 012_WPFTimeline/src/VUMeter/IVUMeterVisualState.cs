namespace WPFTimeline.VUMeter
{
    /// <summary>
    /// Contract for whether the meter is shown open or closed.
    /// </summary>
    public interface IVUMeterVisualState
    {
        /// <summary>
        /// Indicates whether the VU Meter is currently expanded (open) or collapsed (closed).
        /// </summary>
        bool IsOpen { get; set; }
    }
}
