/*
 * Settings tab view model for the web viewer; its only addition is a localized tab title.
 */
namespace WPFCommonFiles.Exporter
{
    public class ExporterWebViewerSettingsViewModel : ExporterSettingsViewModel
    {
        public ExporterWebViewerSettingsViewModel()
        {
            Title = WPFElementsRes.Properties.Resources.IDS_Exporter_Dialog_Tab_Header_WebViewer;
        }
    }
}
