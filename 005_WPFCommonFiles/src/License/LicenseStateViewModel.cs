/*
 * Binding source that shows either licensed or unlicensed items, asking the registration gate on
 * each read whether registration is valid. A license-info change raises PropertyChanged for both
 * flags, so the bound view queries the gate again.
 */
using InteropDependencies.Registration;
using System;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.License
{
    public class LicenseStateViewModel : ViewModelBase, ILicenseStateViewModel
    {
        private readonly IRegistrationGate _registrationGate;

        public LicenseStateViewModel(IRegistrationGate registrationGate)
        {
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _registrationGate.LicenseInfoChanged += OnLicenseInfoChanged;
        }

        private void OnLicenseInfoChanged(object sender, LicenseInfoChangedEventArgs e)
        {
            UpdateLicensedItemState();
        }

        public bool ShowLicensedItems => _registrationGate.IsRegistrationValid();

        /// <summary>
        /// Derived by negation rather than stored, so both flags follow the same gate query.
        /// </summary>
        public bool ShowUnlicensedItems => !ShowLicensedItems;

        private void UpdateLicensedItemState()
        {
            OnPropertyChanged(nameof(ShowLicensedItems));
            OnPropertyChanged(nameof(ShowUnlicensedItems));
        }
    }
}
