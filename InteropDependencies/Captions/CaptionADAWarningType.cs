namespace InteropDependencies.Captions
{
    /// <summary>
    /// A caption style setting that breaks the accessibility (ADA) guidelines for captions.
    /// </summary>
    public enum CaptionADAWarningType
    {
        ALIGNMENT,
        BACKGROUND_COLOR,
        BACKGROUND_OPACITY,
        FONT_COLOR,
        FONT_SIZE,
        FONT_TYPE
    }
}
