namespace WPFCamtasia.Converters
{
    /// <summary>
    /// The glyph a media bin item shows, picked by <see cref="BinItemVMToGlyphTypeConverter"/>.
    /// </summary>
    public enum MediaBinGlyphTypes
    {
        Unknown,
        Video,
        SnagX,
        PPT,
        IntegratedPPT,
        Talking
    }
}
