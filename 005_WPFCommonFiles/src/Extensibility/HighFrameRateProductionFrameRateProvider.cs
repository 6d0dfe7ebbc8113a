/*
 * Supplies the frame-rate options used while the high-frame-rate feature is on: fixed strings from
 * 1 up to 60, with no automatic entry, kept in one static array that every call returns.
 */
using NeverTranslateNS;
using ObsaDex.ExtensibilityFramework;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Extensibility
{
    public class HighFrameRateProductionFrameRateProvider : IProductionFrameRateProviderModule
    {
        private static readonly string[] _frameRateOptions =
        {
            // Intentionally leaving $Nuevo_Automatic out of this
            "1".NeverTranslate(),
            "2".NeverTranslate(),
            "3".NeverTranslate(),
            "5".NeverTranslate(),
            "6".NeverTranslate(),
            "10".NeverTranslate(),
            "15".NeverTranslate(),
            "30".NeverTranslate(),
            "60".NeverTranslate(),
        };

        public string[] GetFrameRateOptions()
        {
            return _frameRateOptions;
        }
    }
}
