/*
 * Holds one lowercase product-name string constant, compiled into each referencing caller.
 */
namespace CamtasiaRedirects
{
    public static class RedirectDefines
    {
        public const string ProductName = "camtasiastudio";
    }
}
