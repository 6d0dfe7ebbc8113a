/*
 * View model for MP4 encoding built around one ExporterMP4EncodingData, which SettingsData
 * exposes. Initialize takes the frame rate from the project, LoadFrom overwrites every writable
 * property with saved values, and the learn-more command passes the request to the URL launcher
 * gate.
 */
using Prism.Commands;
using System;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Production;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class ExporterMP4EncodingSettingsViewModel : ExporterSettingsViewModel
    {
        private readonly IProductionProjectProvider _productionProjectProvider;
        private readonly IUrlLauncherGate _urlLauncherGate;

        public ExporterMP4EncodingData MP4EncodingData
        {
            get;
        } = new ExporterMP4EncodingData();

        public override ExporterSettingsData SettingsData
        {
            get
            {
                return MP4EncodingData;
            }
        }

        public DelegateCommand UseGpuEncodingLearnMoreCommand
        {
            get;
        }

        public int KeyFrameInterval
        {
            // Computed on each read from two data values, e.g. a keyframe rate of 2 at 30 fps
            // gives 60.
            get { return MP4EncodingData.KeyframeRate * MP4EncodingData.FrameRate; }
        }

        public string VideoQualityWarningMessage
        {
            // Puts the threshold number (75) into the resource text, so the warning matches the
            // check in the data class.
            get { return string.Format(Resources.IDS_Exporter_Excessive_Quality_Set, ExporterMP4EncodingData.VideoQualityThreshold); }
        }

        public ExporterMP4EncodingSettingsViewModel(IProductionProjectProvider productionProjectProvider, IUrlLauncherGate urlLauncherGate)
        {
            _productionProjectProvider = productionProjectProvider ?? throw new ArgumentNullException(nameof(productionProjectProvider));
            _urlLauncherGate = (urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate)));

            UseGpuEncodingLearnMoreCommand = new DelegateCommand(UseGpuEncodingLearnMoreSelected);
            Title = Resources.IDS_Exporter_Dialog_Tab_Header_Encoding;
        }

        public override void Initialize()
        {
            // Replaces the starting frame rate of 30 with the project's rate; a later LoadFrom
            // would replace it again.
            MP4EncodingData.FrameRate = _productionProjectProvider.ProjectFrameRate();
        }

        private void UseGpuEncodingLearnMoreSelected()
        {
            _urlLauncherGate.LaunchUseGpuEncodingLearnMore();
        }

        public void LoadFrom(ExporterMP4EncodingData encodingData)
        {
            // Copies by reflection over ExporterMP4EncodingData's public properties. Read-only
            // ones such as VideoQualityThresholdExceeded are skipped, and VideoQuality goes
            // through its setter, so the threshold notification still fires.
            ExporterSettingsData.CopyProperties(typeof(ExporterMP4EncodingData), MP4EncodingData, encodingData);
        }
    }
}
