namespace WPFCommonFiles.Production;

// Production plugin GUIDs that need to be referenced throughout the application.
public static class ProductionPluginIds
{
    public const string YouTubePluginId = "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}";
    public const string ScreencastPluginId = "{672CDBDB-0270-4eb9-83EC-216377522D21}";
}
