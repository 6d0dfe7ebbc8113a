/*
 * Plain settings container with no logic. It holds mutable properties for update checks and ring,
 * GPU decoding and renderer choice, tips, temporary and download folders, proxy file handling and
 * cache size, timeline caching, logging level and agentic workflows, plus three static display
 * strings. Other code sets and reads the values; this class neither loads nor saves them.
 */
using System;
using SharedManagedTypes;
using SystemInterface.IO;
using TorroTro;
using WPFCommonFiles.Library;
using SharedManagedTypes.Logging;
using LoggingLevel = WPFCommonFiles.Logging.LoggingLevel;
using WPFElementsRes.Properties;
using System.Runtime.CompilerServices;
namespace WPFCamtasia.Preferences
{
    public class PreferencesAdvancedProperties
    {
        /// <summary>
        /// These three strings are read from the resource class once, when this type is first
        /// initialized, and kept from then on.
        /// </summary>
        public static readonly string Text_OpenGLRenderer = Resources.IDS_OpenGL_Renderer;
        public static readonly string Text_GPURendererRecommended = Resources.IDS_GPU_Renderer_Recommended;       
        public static readonly string Text_GPUDecoding = Resources.IDS_GPU_Decoding;
        public bool EnableAutomaticUpdateCheck { get; set; }
        public Ring UpdateRing { get; set; }
        public bool UseGPUDecoding { get; set; }
        public String GPUName { get; set; }
        public bool ShowAdvancedToolTips { get; set; }
        public bool? ShowAllTips { get; set; }
        public string TempDataStoreDirectory { get; set; }
        public string AssetDownloadPath { get; set; }
        public bool ShouldAutoDeleteProxyFiles { get; set; } 
        public int MaxProxyCacheSize { get; set; } 
        public bool ShouldAutoProxyFilesForCloudStorage { get; set; }
        public bool ShouldAutoProxyFilesForOtherPerformance { get; set; }
        public bool TimelineCachingEnabled { get; set; }        
        public LoggingLevel LoggingLevel { get; set; }
        public bool ShouldEnableAgenticWorkflows { get; set; }
        public int CSRenderLibRenderer { get; set; }
    }
}
