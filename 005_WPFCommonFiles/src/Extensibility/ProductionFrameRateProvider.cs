/*
 * Supplies the frame-rate options used when the high-frame-rate feature is off: the automatic
 * resource string first, then fixed strings from 1 up to 30.
 */
using NeverTranslateNS;
using ObsaDex.ExtensibilityFramework;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Extensibility
{
    public class ProductionFrameRateProvider : IProductionFrameRateProviderModule
    {
        /// <summary>
        /// Built once, so the resource text is read a single time.
        /// </summary>
        private static readonly string[] _frameRateOptions =
        {
            Resources.IDS_Nuevo_Automatic,
            "1".NeverTranslate(),
            "2".NeverTranslate(),
            "3".NeverTranslate(),
            "5".NeverTranslate(),
            "6".NeverTranslate(),
            "10".NeverTranslate(),
            "15".NeverTranslate(),
            "30".NeverTranslate(),
        };

        public string[] GetFrameRateOptions()
        {
            return _frameRateOptions;
        }
    }
}
