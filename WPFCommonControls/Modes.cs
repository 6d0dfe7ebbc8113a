namespace WPFCommonControls
{
    /// <summary>
    /// The blend modes a media can be composited with.
    /// </summary>
    public enum Modes
    {
        Normal,
        StencilAlpha,
        SilhouetteAlpha,
        StencilLuma,
        SilhouetteLuma,
        Dissolve,
        Darken,
        Multiply,
        ColorBurn,
        LinearBurn,
        DarkerColor,
        Lighten,
        Screen,
        ColorDodge,
        LinearDodge,
        LighterColor,
        Overlay,
        SoftLight,
        HardLight,
        VividLight,
        LinearLight,
        PinLight,
        HardMix,
        Difference,
        Exclusion,
        Subtract,
        Divide,
        Hue,
        Saturation,
        Color,
        Luminosity
    }
}
