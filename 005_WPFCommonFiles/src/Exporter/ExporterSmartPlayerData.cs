/*
 * Holds two notifying flags, IsUseScorm and IsExportSmartPlayerFiles. There is no validation
 * override, so the base class treats any combination of the two as valid.
 */
namespace WPFCommonFiles.Exporter
{
    public class ExporterSmartPlayerData : ExporterSettingsData
    {
        private bool _isUseScorm;
        private bool _isExportSmartPlayerFiles;

        public bool IsUseScorm
        {
            get
            {
                return _isUseScorm;
            }
            set
            {
                SetProperty(ref _isUseScorm, value);
            }
        }

        public bool IsExportSmartPlayerFiles
        {
            get
            {
                return _isExportSmartPlayerFiles;
            }
            set
            {
                SetProperty(ref _isExportSmartPlayerFiles, value);
            }
        }

    }
}
