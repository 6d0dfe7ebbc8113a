/*
 * Reports exports under the Publishing category: the file type, a plug-in, GPU encoding, a
 * watermark, and whether a smart player was included. The plug-in id goes to the gate as a string.
 * Every other event goes through the private Track helper. The conditional methods send nothing
 * when their condition fails, so a caller can invoke all of them for every export.
 */
using System;
using System.Linq;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using WPFCommonFiles.Exporter;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Sends the exports and the options they used under the Publishing category.
    /// </summary>
    public class ExporterAnalyticsEventTracker : IExporterAnalyticsEventTracker
    {
        private readonly IAnalyticsGate _analyticsGate;

        public ExporterAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        }

        public void ExportedFileType(ExporterFileType fileType)
        {
            // Folds file types into five buckets. MP4 and MP4SmartPlayer both send
            // Shared_Filetype_MP4, while GIF, M4A and WebM each have their own event. Any other
            // value lands in Shared_Filetype_Other.
            switch (fileType)
            {
                case ExporterFileType.MP4:
                case ExporterFileType.MP4SmartPlayer:
                    Track(AnalyticsEventTypes.Shared_Filetype_MP4);
                    break;
                case ExporterFileType.GIF:
                    Track(AnalyticsEventTypes.Shared_Filetype_GIF);
                    break;
                case ExporterFileType.M4A:
                    Track(AnalyticsEventTypes.Shared_Filetype_M4A);
                    break;
                case ExporterFileType.WebM:
                    Track(AnalyticsEventTypes.Shared_Filetype_WebM);
                    break;
                default:
                    Track(AnalyticsEventTypes.Shared_Filetype_Other);
                    break;
            }
        }

        /// <summary>
        /// The plug-in's id is the event.
        /// </summary>
        public void ExportedPlugin(string pluginId)
        {
            _analyticsGate.Track(AnalyticsCategoryTypes.Publishing, pluginId);
        }

        public void ExportedUsingGPU(FileTypeItem fileType)
        {
            // Sends at most one event. It looks only at settings of the MP4 encoding type and
            // stops at the first one with GPU encoding on, so a file type with no such settings
            // sends nothing.
            if (fileType.FileTypeSettings.OfType<ExporterMP4EncodingSettingsViewModel>().Any(s => s.MP4EncodingData.UseGpuEncoding))
            {
                Track(AnalyticsEventTypes.Shared_Using_GPU);
            }
        }

        public void ExportedUsingWatermark(ExporterFileType fileType, bool includeWatermark)
        {
            if (includeWatermark)
            {
                Track(AnalyticsEventTypes.Shared_Using_Watermark);
            }
        }

        public void TrackMediaExported(string filePath, SmartPlayerSettings smartPlayerSettings)
        {
            Track(AnalyticsEventTypes.Shared_Exported);
            // The exported event is always sent first. The null-conditional with == true treats
            // missing settings the same as a player not included, so a null argument never throws
            // here.
            if (smartPlayerSettings?.SmartPlayerIncluded == true)
            {
                Track(AnalyticsEventTypes.Shared_WithSmartPlayer);
            }
        }

        private void Track(AnalyticsEventTypes analyticsEvent) => _analyticsGate.Track(AnalyticsCategoryTypes.Publishing, analyticsEvent);
    }
}
