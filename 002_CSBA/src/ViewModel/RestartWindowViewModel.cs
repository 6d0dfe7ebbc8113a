/*
 * Backs a restart prompt. The two commands set DialogResult to true (restart now) or false
 * (restart later), and DialogResult stays null until one of them runs. The info text is re-raised
 * on every culture change so that it is read again from resources in the new language.
 */
using System.Text;
using System.Windows;
using System.Windows.Input;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.Properties;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.ViewModel
{
    public class RestartWindowViewModel : ViewModelBase
    {
        private bool? _dialogResult;

        public RestartWindowViewModel()
        {
            CultureObserver.CultureChanged += (_, __) => OnPropertyChanged(nameof(RestartDialogInfoText));
        }

        public bool? DialogResult
        {
            get { return _dialogResult; }
            set { SetProperty(ref _dialogResult, value, nameof(DialogResult)); }
        }

        #region Localization Text
        /// <summary>
        /// The {0} placeholder in the resource string is filled with a fixed literal, and the
        /// lookup uses the current UI culture on each read.
        /// </summary>
        public string RestartDialogInfoText => string.Format(Resources.ResourceManager.GetString("RestartDialog_InfoText"), "Camtasia 2019");
        #endregion
        #region Relay Commands
        private ICommand _restartNowCommand;
        public ICommand RestartNowCommand => _restartNowCommand ?? (_restartNowCommand = new RelayCommand(RestartNow, () => true));

        private void RestartNow()
        {
            DialogResult = true;
        }

        private ICommand _restartLaterCommand;
        public ICommand RestartLaterCommand => _restartLaterCommand ?? (_restartLaterCommand = new RelayCommand(RestartLater, () => true));

        private void RestartLater()
        {
            DialogResult = false;
        }
        #endregion
    }
}
