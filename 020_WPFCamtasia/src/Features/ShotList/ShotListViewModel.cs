/*
 * Holds the state the shot-list window binds to: whether the site is reachable, whether the
 * browser has finished loading, and the URL to show. Construction starts an asynchronous
 * reachability check against a fixed site, and the command runs the check again. The result is
 * stored in IsShotListAvailable, which raises a refresh when it changes to true. ShouldShowBrowser
 * is derived, so both of its inputs raise its change notice themselves.
 */
using System;
using System.Windows.Input;
using WPFCamtasia.Features.ShotList;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using static NeverTranslateNS.NeverTranslateClass;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Features.ShotList
{
    public class ShotListViewModel : ViewModelBase, IWebBrowserRefreshTrigger, IURLHolder
    {
        private readonly IConnectionStrategy _connectionStrategy;
        private bool _isShotListAvailable = true;
        private bool _isBrowserLoaded = false;
        /// <summary>
        /// Copied from the static home URL when the view model is built, so the feature must set
        /// that URL first.
        /// </summary>
        private string _currentURL = ShotListFeature.ShotListHomeURL;

        public event EventHandler TriggerRefresh;

        public ShotListViewModel()
        {
            _connectionStrategy = new WebRequestConnectionStrategy(NeverTranslate("https://www.vendor.example"));
            UpdateShotListAvailableAsync();
        }

        public bool IsShotListAvailable
        {
            get { return _isShotListAvailable; }
            set
            {
                if (SetProperty(ref _isShotListAvailable, value))
                {
                    // The field starts at true. If the first check returns true, nothing changes
                    // and no refresh is raised; if the results are false and then true, one
                    // refresh is raised on the second result.
                    if (value && TriggerRefresh != null) TriggerRefresh(this, EventArgs.Empty);
                    OnPropertyChanged("ShouldShowBrowser");
                }
            }
        }

        public bool IsBrowserLoaded
        {
            get { return _isBrowserLoaded; }
            set
            {
                if (SetProperty(ref _isBrowserLoaded, value))
                {
                    OnPropertyChanged("ShouldShowBrowser");
                }
            }
        }

        public string CurrentURL
        {
            get { return _currentURL; }
            set
            {
                string newURL = value;
                // A null or empty value is replaced with the home URL.
                if (string.IsNullOrEmpty(value)) { newURL = ShotListFeature.ShotListHomeURL; }
                SetProperty(ref _currentURL, newURL);
            }
        }

        /// <summary>
        /// We want to hide the shot list web view if the site is not available, or while it is loading.
        /// </summary>
        public bool ShouldShowBrowser
        {
            get { return IsShotListAvailable && IsBrowserLoaded; }
        }

        private async void UpdateShotListAvailableAsync()
        {
            IsShotListAvailable = await _connectionStrategy.IsConnectionAvailableAsync();
        }

        private ICommand _UpdateShotListAvailableCommand;

        public ICommand UpdateShotListAvailableCommand
        {
            get { return _UpdateShotListAvailableCommand ?? (_UpdateShotListAvailableCommand = new RelayCommand(UpdateShotListAvailableAsync, () => true)); }
        }
    }
}
