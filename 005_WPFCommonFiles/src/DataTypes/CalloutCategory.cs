namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The category an annotation preset is listed under in the annotations tab. Written from its callers:
    /// the members they name, no others.
    /// </summary>
    public enum CalloutCategory
    {
        Indeterminate,
        ShapeWithText,
        ArrowAndLine,
        Shape,
        SketchMotion,
        BlurAndHighlight,
        Keystroke,
        CalloutWith,
        BlurHighlight,
        CalloutWithout,
        Callout,
        KeyboardMouse,
        Keystrokes,
        ShapesWithText,
        ArrowsAndLines,
        Shapes,
        SketchMotionCallouts,
        KeystrokeCallouts
    }
}
