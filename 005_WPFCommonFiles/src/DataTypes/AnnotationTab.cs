namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The numbers are explicit, so any stored or cast integer form depends on them staying fixed.
    /// </summary>
    public enum AnnotationTab
    {
        /// <summary>
        /// Callouts
        /// </summary>
        Callouts = 0,
        /// <summary>
        /// Arrows
        /// </summary>
        Arrows = 1,
        /// <summary>
        /// Shapes
        /// </summary>
        Shapes = 2,
        /// <summary>
        /// Blur/Highlight
        /// </summary>
        BlurHighlight = 3,
        /// <summary>
        /// Sketch Motion
        /// </summary>
        SketchMotion = 4,
        /// <summary>
        /// Keystrokes
        /// </summary>
        Keystrokes = 5
    }
}
