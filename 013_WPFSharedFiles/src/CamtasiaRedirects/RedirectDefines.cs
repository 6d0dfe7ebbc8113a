/*
 * Holds the product name string shared by redirect code.
 */
namespace CamtasiaRedirects
{
    public static class RedirectDefines
    {
        public const string ProductName = "camtasiastudio";
    }
}
