/*
 * Exposes two fixed product-name strings, each passed through NeverTranslateClass.NeverTranslate
 * before it is returned.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Audiate
{
    public static class AudiateConstants
    {
        public static string ObsaDexAudiate => NeverTranslateClass.NeverTranslate("ObsaDex Audiate");

        public static string Audiate => NeverTranslateClass.NeverTranslate("Audiate");
    }
}
