namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The kind of a media bin item, as the bin, its sorting, glyphs and previews tell items apart.
    /// </summary>
    public enum BinItemTypes
    {
        Video,
        Audio,
        Image,
        Product,
        ScreenRecording,
        RecordingSession,
        Camera,
        TalkingHead,
        ConvertedPowerPoint,
        IntegratedPowerPoint,
        BinItemTypeImageCollection
    }
}
