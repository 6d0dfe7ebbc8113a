/*
 * Plain data holder for the advanced preferences values: update checking, GPU decoding and GPU
 * name, tips, temp folder, proxy file handling, timeline caching and logging level. It also has
 * three static display strings taken from the shared resources.
 */
using WPFCommonFiles.Logging;

namespace WPFCamtasia.ViewModel
{
    public class PreferencesAdvancedProperties
    {
        /// <summary>
        /// Static readonly, so each string is read from the resources once, when the type is first
        /// initialized, and later changes are not picked up.
        /// </summary>
        public static readonly string Text_OpenGLRenderer = WPFElementsRes.Properties.Resources.IDS_OpenGL_Renderer;
        public static readonly string Text_GPURendererRecommended = WPFElementsRes.Properties.Resources.IDS_GPU_Renderer_Recommended;
        public static readonly string Text_GPUDecoding = WPFElementsRes.Properties.Resources.IDS_GPU_Decoding;

        public bool EnableAutomaticUpdateCheck { get; set; }

        public bool UseGPUDecoding { get; set; }

        public string GPUName { get; set; }

        public bool ShowAdvancedToolTips { get; set; }

        public bool? ShowAllTips { get; set; }

        public string TempDataStoreDirectory { get; set; }

        public bool ShouldAutoDeleteProxyFiles { get; set; }

        public int MaxProxyCacheSize { get; set; }

        public bool ShouldAutoProxyFiles { get; set; }

        public bool TimelineCachingEnabled { get; set; }

        public LoggingLevel LoggingLevel { get; set; }
    }
}
