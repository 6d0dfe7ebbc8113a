using System;

namespace SupportTool.Helpers
{
    public static class RedirectHelper
    {
        private const string RedirectUrl = "https://www.obsadex.com/redirect.asp";

        /// <summary>
        /// Forms the web redirect to a help target for one product version, language and platform.
        /// </summary>
        public static string HelpRedirect(string target, string version, string product, string language, string platform)
        {
            return $"{RedirectUrl}?target={Uri.EscapeDataString(target)}&ver={Uri.EscapeDataString(version)}&product={Uri.EscapeDataString(product)}&lang={Uri.EscapeDataString(language)}&os={Uri.EscapeDataString(platform)}";
        }
    }
}
