namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The kind of property a panel change writes; the property setter provider picks how the
    /// write treats animations from it. Unknown is the category when none is given.
    /// </summary>
    public enum PropertyCategory
    {
        Unknown,
        Basic,
        Visuals,
        Annotation,
        AnnotationForeground,
        Callout,
        Effect,
        Effects,
        EffectParameter,
        EffectProperty,
        LocalEffect,
        VisualEffect,
        Behavior,
        DropShadow,
        Colorize,
        Color,
        COLOR,
        ColorAdjustment,
        ColorTint,
        BORDER,
        BlendMode,
        LUT,
        DeviceFrames,
        RecordedMedia,
        Advanced,
        Parameter,
        Staged,
        Continuous,
        Current,
        SingleFrame,
        ValueChanged,
        UISelection
    }
}
