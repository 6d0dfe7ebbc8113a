/*
 * Reports local export usage to an analytics gate. Each call records one generic local-exporter
 * event, then one event chosen by the exported file type, both under the LocalSharing category.
 * The gate is supplied at construction and must not be null.
 */
using System;
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using WPFCommonFiles.Exporter;

namespace WPFCommonFiles.Analytics
{
    public class LocalExporterAnalyticsEventTracker : ILocalExporterAnalyticsEventTracker
    {
        public LocalExporterAnalyticsEventTracker(IAnalyticsGate analyticsGate)
        {
            _analyticsGate = analyticsGate ?? throw new ArgumentNullException("analyticsGate");
        }

        public void ExportedFileType(ExporterFileType fileType)
        {
            // Sent for every export whatever its type, so a single export produces two tracked
            // events.
            _analyticsGate.Track(AnalyticsCategoryTypes.LocalSharing, AnalyticsEventTypes.LocalExporterUsed);

            // The MP4 event is only an initial value; every switch branch overwrites it.
            AnalyticsEventTypes localExporterType = AnalyticsEventTypes.LocalExportH264MP4Used;
            switch (fileType)
            {
                case ExporterFileType.MP4:
                    localExporterType = AnalyticsEventTypes.LocalExportH264MP4Used;
                    break;
                case ExporterFileType.GIF:
                    localExporterType = AnalyticsEventTypes.LocalExportAnimatedGIFUsed;
                    break;
                case ExporterFileType.M4A:
                    localExporterType = AnalyticsEventTypes.LocalExportM4AUsed;
                    break;
                case ExporterFileType.MP4WebViewer:
                    localExporterType = AnalyticsEventTypes.LocalExportWebViewerMP4Used;
                    break;
                // Any other ExporterFileType value is reported as the AUP event.
                default:
                    localExporterType = AnalyticsEventTypes.LocalExportAUPUsed;
                    break;
            }
            _analyticsGate.Track(AnalyticsCategoryTypes.LocalSharing, localExporterType);
        }

        private readonly IAnalyticsGate _analyticsGate;
    }
}
