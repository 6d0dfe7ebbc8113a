/*
 * Base class for one settings tab: a notifying Title, the settings object the tab edits, and an
 * Initialize hook that does nothing by default.
 */
using Prism.Mvvm;

namespace WPFCommonFiles.Exporter
{
    public abstract class ExporterSettingsViewModel : BindableBase
    {
        private string _title;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value);
            }
        }

        public abstract ExporterSettingsData SettingsData { get; }

        public virtual void Initialize()
        {
        }
    }
}
