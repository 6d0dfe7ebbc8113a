/*
 * Decides whether the PowerPoint add-in feature can be installed and whether it is preselected.
 * Initialize must be called to probe for a 64-bit PowerPoint and set the default choice; until
 * then both flags stay false. The derived flags decide whether the checkbox is enabled or a
 * not-installed message is shown. Setting IsPowerPointInstalled does not notify them, so
 * Initialize raises both itself.
 */
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.Properties;
using WPFCommonViewModel.ViewModel;
using EditionConstants = EditionConstantsCS.EditionConstants;

namespace CamtasiaInstallerUI.ViewModel
{
    public class FeaturesViewModel : ViewModelBase
    {
        private ICamtasiaBootstrapperApplication _bootstrapper;
        private bool _isPowerPointInstalled;
        private bool _shouldInstallPPTAddin;

        public FeaturesViewModel(ICamtasiaBootstrapperApplication bootstrapper)
        {
            this._bootstrapper = bootstrapper;

            // The checkbox text is computed from a resource, so a culture change re-raises it and
            // the text is read again in the new culture.
            CultureObserver.CultureChanged += (_, __) => this.OnPropertyChanged(nameof(this.AdvancedInstallDialog_FeaturePowerPointAddInCheckBoxText));
        }

        public void Initialize()
        {
            this.IsPowerPointInstalled = PowerPointUtil.Is64BitPPTInstalled();

            // The add-in is preselected only when all three conditions hold. For example, if
            // PowerPoint is present and the edition offers the add-in but the bootstrapper reports
            // the feature disabled, the checkbox is enabled but unchecked.
            this.ShouldInstallPPTAddin = this.IsPowerPointInstalled && this._bootstrapper.IsPowerPointFeatureEnabled() && EditionConstants.IsPPTAddinAvailable;
            this.OnPropertyChanged(nameof(this.ShouldEnableCheckbox));
            this.OnPropertyChanged(nameof(this.ShouldShowNotInstalledMessage));
        }

        public string AdvancedInstallDialog_FeaturePowerPointAddInCheckBoxText =>
                        string.Format(Resources.AdvancedInstallDialog_FeaturePowerPointAddInCheckBox, "Camtasia");

        /// <summary>
        /// Gets or sets whether Powerpoint is installed.
        /// </summary>
        public bool IsPowerPointInstalled
        {
            get
            {
                return this._isPowerPointInstalled;
            }
            set
            {
                SetProperty(ref this._isPowerPointInstalled, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the Powerpoint add-in should be installed.
        /// </summary>
        public bool ShouldInstallPPTAddin
        {
            get
            {
                return this._shouldInstallPPTAddin;
            }
            set
            {
                SetProperty(ref _shouldInstallPPTAddin, value);
            }
        }

        /// <summary>
        /// This flag and ShouldShowNotInstalledMessage are never both true. Both are false when the
        /// edition has no add-in, which hides both the checkbox and the message.
        /// </summary>
        public bool ShouldEnableCheckbox => EditionConstants.IsPPTAddinAvailable && this.IsPowerPointInstalled;

        public bool ShouldShowNotInstalledMessage => EditionConstants.IsPPTAddinAvailable && !this.IsPowerPointInstalled;
    }
}
