/*
 * Captions export setting; ShouldRenderCaptions starts true and is updated through the base
 * SetProperty.
 */
namespace WPFCommonFiles.Exporter
{
    public class ExporterCaptionsData : ExporterSettingsData
    {
        public bool ShouldRenderCaptions
        {
            get => _shouldRenderCaptions;
            set => SetProperty(ref _shouldRenderCaptions, value);
        }

        private bool _shouldRenderCaptions = true;
    }
}
