/*
 * Plain data holder of three settable strings, with no logic or validation.
 */
namespace WPFCommonFiles.UserContent
{
    public class WebAssetContent
    {
        public string Title { get; set; }

        public string WebAssetContentUrl { get; set; }

        public string WebAssetContentTitle { get; set; }
    }
}
