/*
 * Binds the WebM encoding data to the exporter's encoding tab and exposes the values derived from
 * it. Initialize copies the project frame rate into the data. LoadFrom fills the existing data
 * instance rather than replacing it, so handlers subscribed to SettingsData stay attached.
 */
using System;
using WPFCommonFiles.Production;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class ExporterWebMEncodingSettingsViewModel : ExporterSettingsViewModel
    {
        private readonly IProductionProjectProvider _productionProjectProvider;

        public override ExporterSettingsData SettingsData => WebMEncodingData;
        /// <summary>
        /// Get-only, so this instance lives as long as the view model and SettingsData always
        /// returns it.
        /// </summary>
        public ExporterWebMEncodingData WebMEncodingData { get; } = new ExporterWebMEncodingData();

        public ExporterWebMEncodingSettingsViewModel(IProductionProjectProvider productionProjectProvider)
        {
            _productionProjectProvider = productionProjectProvider ?? throw new ArgumentNullException(nameof(productionProjectProvider));
            Title = Resources.IDS_Exporter_Dialog_Tab_Header_Encoding;
        }

        /// <inheritdoc />
        public override void Initialize()
        {
            // The project rate is written without range checking; a rate outside 1 to 60 makes the
            // data fail IsValid.
            WebMEncodingData.FrameRate = _productionProjectProvider.ProjectFrameRate();
        }

        /// <summary>
        /// Keyframes per frame count, for example 2 * 30 = 60; checked throws OverflowException
        /// instead of wrapping if the product exceeds int range.
        /// </summary>
        public int KeyFrameInterval => checked(WebMEncodingData.KeyframeRate * WebMEncodingData.FrameRate);

        public string VideoQualityWarningMessage => string.Format(Resources.IDS_Exporter_Excessive_Quality_Set, ExporterWebMEncodingData.VideoQualityThreshold);

        public void LoadFrom(ExporterWebMEncodingData encodingData)
        {
            // The held instance and the given one are passed to CopyProperties together with the
            // WebM data type.
            ExporterSettingsData.CopyProperties(typeof(ExporterWebMEncodingData), WebMEncodingData, encodingData);
        }
    }
}
