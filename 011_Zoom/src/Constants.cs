/*
 * Reads the redirect URL from the application settings on every access, so it follows changes to
 * those settings.
 */
using Zoom.Properties;

namespace Zoom
{
    public static class Constants
    {
        public static string RedirectUrl => Settings.Default.RedirectUrl;
    }
}
