/*
 * Declares a single call for reporting which local export file type was used.
 */
using WPFCommonFiles.Exporter;

namespace WPFCommonFiles.Analytics
{
    public interface ILocalExporterAnalyticsEventTracker
    {
        void ExportedFileType(ExporterFileType fileType);
    }
}
