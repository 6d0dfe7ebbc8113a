using System;
using NeverTranslateNS;

namespace CamtasiaRedirects
{
    /// <summary>
    /// Forms the links to the product's redirect page, which sends each target (a key of
    /// CamtasiaURLTargets or a help target) to its current web page in the given language.
    /// </summary>
    public static class RedirectHelper
    {
        /// <summary>
        /// The redirect page; its query names the target, the product and the language.
        /// </summary>
        public const string RedirectBaseUri = "https://www.obsadex.com/redirect";

        /// <summary>
        /// The language is a Windows three-letter name (for example ENU); none leaves the choice to
        /// the redirect page.
        /// </summary>
        public static string FormRedirectUri(string target, string language = null)
        {
            var uri = NeverTranslateClass.NeverTranslate($"{RedirectBaseUri}?target={Uri.EscapeDataString(target)}&product={RedirectDefines.ProductName}");
            return string.IsNullOrEmpty(language) ? uri : uri + NeverTranslateClass.NeverTranslate($"&lang={Uri.EscapeDataString(language)}");
        }
    }
}
