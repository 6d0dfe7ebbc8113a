namespace InteropDependencies.Annotations
{
    /// <summary>
    /// The style families of the annotation presets; All selects every style and User the styles the user saved.
    /// </summary>
    public enum CalloutStyle
    {
        All,
        User,
        Abstract,
        Basic,
        Bold,
        Urban,
        Industrial,
        Comic,
        Line,
        TypeWin,
        BlurHighlight,
        SketchMotion
    }
}
