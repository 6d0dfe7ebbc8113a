namespace ObsaDex.Luma
{
    /// <summary>
    /// Defines options for the output size of a converted video
    /// </summary>
    public enum OutputSizeOptions
    {
        /// <summary>
        /// Output keeps the frame size of the source project.
        /// </summary>
        UseProjectDimensions,
        /// <summary>
        /// Output uses dimensions supplied by the caller.
        /// </summary>
        UseSpecifiedDimensions,
    };
}
