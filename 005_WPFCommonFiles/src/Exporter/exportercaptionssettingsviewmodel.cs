/*
 * Captions tab view model that exposes one ExporterCaptionsData as its SettingsData. Initialize
 * sets ShouldRenderCaptions from whether the production project has captions. LoadFrom copies the
 * flag from other data, so calling Initialize after LoadFrom replaces the loaded value.
 */
using WPFCommonFiles.Production;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class ExporterCaptionsSettingsViewModel : ExporterSettingsViewModel
    {
        private readonly IProductionProjectProvider _productionProjectProvider;

        public override ExporterSettingsData SettingsData => CaptionsData;

        public ExporterCaptionsData CaptionsData { get; } = new ExporterCaptionsData();

        public ExporterCaptionsSettingsViewModel(IProductionProjectProvider ProductionProjectProvider)
        {
            // A null provider fails here rather than later inside Initialize.
            _productionProjectProvider = ProductionProjectProvider ?? throw new System.ArgumentNullException(nameof(ProductionProjectProvider));
            Title = Resources.IDS_Exporter_Dialog_Tab_Header_Captions;
        }

        public override void Initialize()
        {
            CaptionsData.ShouldRenderCaptions = _productionProjectProvider.HasCaptions();
        }

        public void LoadFrom(ExporterCaptionsData captionsData)
        {
            CaptionsData.ShouldRenderCaptions = captionsData.ShouldRenderCaptions;
        }
    }
}
