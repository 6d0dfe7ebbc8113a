/*
 * Holds the metadata key string used for callout style.
 */
namespace WPFCommonFiles.MetadataIdCollection
{
    public static class MetadataIdCollection
    {
        public const string CALLOUT_STYLE = "calloutStyle";
    }
}
