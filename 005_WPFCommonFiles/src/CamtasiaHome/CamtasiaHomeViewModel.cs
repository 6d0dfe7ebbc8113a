/*
 * Holds the home window's tab list, selected index and sign-in refresh flag. Tabs are copied once
 * from the tab provider into an observable collection. Three aggregator events drive state: a
 * tab-switch event selects a tab by ID, and the sign-in started and finished events toggle
 * IsRefreshingSignIn. Each change to the selected index notifies the newly selected tab.
 * ClearAllTabs disposes tabs that support disposal and leaves no selection.
 */
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Events;
using WPFCommonFiles.Project;
using System.Linq;

namespace WPFCommonFiles.CamtasiaHome
{
    public class CamtasiaHomeViewModel : BindableBase, IHomeWindowViewModel
    {        
        private readonly IEventAggregator _eventAggregator;
        private bool _isRefreshingSignIn;
        private ObservableCollection<ICamtasiaHomeTab> _tabs;
        /// <summary>
        /// -1 means no tab is selected, and ClearAllTabs also uses it.
        /// </summary>
        private int _selectedTabIndex = -1;

        public CamtasiaHomeViewModel(ProjectRecoveryViewModel projectRecoveryViewModel, ICamtasiaHomeTabProvider camtasiaHomeTabProvider, AccountRadiator.IAccountRadiatorViewModel accountRadiatorViewModel, IEventAggregator eventAggregator)
        {
            ProjectRecoveryViewModel = projectRecoveryViewModel ?? throw new ArgumentNullException(nameof(projectRecoveryViewModel));
            CamtasiaHomeTabProvider = camtasiaHomeTabProvider ?? throw new ArgumentNullException(nameof(camtasiaHomeTabProvider));
            AccountRadiatorViewModel = accountRadiatorViewModel ?? throw new ArgumentNullException(nameof(accountRadiatorViewModel));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            // The field is written directly, before Tabs exists, so the first tab gets no
            // OnSwitchingToTab call during construction.
            _selectedTabIndex = 0;
            Tabs = CamtasiaHomeTabProvider.Tabs.ToObservableCollection();

            _eventAggregator.GetEvent<SwitchHomeTabEvent>().Subscribe(SwitchHomeTabHandler);
            _eventAggregator.GetEvent<RefreshingSignInStartedEvent>().Subscribe(() => { IsRefreshingSignIn = true; });
            _eventAggregator.GetEvent<RefreshingSignInFinishedEvent>().Subscribe(() => { IsRefreshingSignIn = false; });
        }

        public bool IsRefreshingSignIn
        {
            get => _isRefreshingSignIn;
            set => SetProperty(ref _isRefreshingSignIn, value);
        }

        private void SwitchHomeTabHandler(HomeTabID homeTabID)
        {
            // An unknown ID makes FirstOrDefault return null, and IndexOf of null gives -1, so the
            // request is ignored.
            var index = Tabs.IndexOf(Tabs.FirstOrDefault(t => t.ID == homeTabID));
            if (index != -1)
                SelectedTabIndex = index;
        }

        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                // SetProperty returns false when the value is unchanged, so reselecting the
                // current tab does not notify it again.
                if(SetProperty(ref _selectedTabIndex, value))
                {
                    // The range check lets -1 or an out-of-range index be stored without calling
                    // into a tab.
                    if (value >= 0 && value < Tabs.Count)
                        Tabs[value].OnSwitchingToTab();
                }                
            }
        }

        public ObservableCollection<ICamtasiaHomeTab> Tabs
        {
            get => _tabs;
            private set => SetProperty(ref _tabs, value);
        }

        /// <summary>
        /// For example, with index 2 selected, this disposes each disposable tab, empties the list
        /// and sets the index to -1 without notifying any tab.
        /// </summary>
        public void ClearAllTabs()
        {
            foreach (var tab in Tabs)
            {
                if (tab is IDisposable disposable)
                    disposable.Dispose();
            }

            Tabs.Clear();

            SelectedTabIndex = -1;
        }

        public ProjectRecoveryViewModel ProjectRecoveryViewModel { get; }
        public ICamtasiaHomeTabProvider CamtasiaHomeTabProvider { get; }
        public AccountRadiator.IAccountRadiatorViewModel AccountRadiatorViewModel { get; }
    }
}
