namespace InteropDependencies.CursorElevation
{
    /// <summary>
    /// The engine's values for how high the cursor is drawn among the media and effects of the
    /// canvas.
    /// </summary>
    public interface ICursorElevationGate
    {
        /// <summary>
        /// The elevation that keeps the cursor at its place inside its media.
        /// </summary>
        double GetOriginalPositionInMediaConstant();

        /// <summary>
        /// The elevation that draws the cursor above the effects of its media.
        /// </summary>
        double GetOnTopOfMediaEffectsConstant();

        /// <summary>
        /// The elevation that draws the cursor above everything on the canvas.
        /// </summary>
        double GetAlwaysOnTopConstant();
    }
}
