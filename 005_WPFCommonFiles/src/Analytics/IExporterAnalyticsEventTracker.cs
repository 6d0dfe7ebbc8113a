using WPFCommonFiles.Exporter;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records local and plugin exports and the options they used.
    /// </summary>
    public interface IExporterAnalyticsEventTracker
    {
        void ExportedFileType(ExporterFileType fileType);
        void ExportedPlugin(string pluginId);
        void ExportedUsingGPU(FileTypeItem fileType);
        void ExportedUsingWatermark(ExporterFileType fileType, bool includeWatermark);
        void TrackMediaExported(string filePath, SmartPlayerSettings smartPlayerSettings);
    }
}
