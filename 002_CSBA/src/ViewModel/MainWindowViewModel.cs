/*
 * Acts as the top-level view model for the installer window. It builds one child view model per
 * screen and hands each one the bootstrapper and itself as the IInstallStateSwitcher, so panels
 * move between screens by calling SetInstallState. Callers construct it first and then call
 * Initialize, which lets each panel load its values from the bootstrapper. It also derives
 * ShowMarketingAnimation from its own state and two children, and relays their change
 * notifications so that bindings refresh.
 */
using System;
using System.Windows;
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.Windows;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.ViewModel
{
    public class MainWindowViewModel : ViewModelBase, IInstallStateSwitcher
    {
        private readonly ICamtasiaBootstrapperApplication _bootstrapper;
        private InstallState _currentInstallState;
        private CSIsRunningViewModel _CSIsRunningVM;
        private ErrorMessageViewModel _errorMessageVM;
        private UninstallViewModel _uninstallViewModel;
        private ModifyViewModel _modifyVM;
        private ChangeViewModel _changeVM;
        private InstallViewModel _installVM;
        private OptionsViewModel _optionsVM;
        private FinishedViewModel _finishedVM;
        private ProgressViewModel _progressVM;
        private MarketingAnimationViewModel _marketingAnimationVM;
 
        /// <summary>
        /// The constructor only creates the children; none of them reads from the bootstrapper
        /// until Initialize is called separately afterwards.
        /// </summary>
        public MainWindowViewModel(ICamtasiaBootstrapperApplication bootstrapper, IWindowDisplayer windowDisplayer, IProcessLauncher processLauncher, IWindowEventAggregator windowEventAggregator)
        {
            _bootstrapper = bootstrapper;
            CSIsRunningVM = new CSIsRunningViewModel(_bootstrapper, this);
            ErrorMessageVM = new ErrorMessageViewModel(_bootstrapper, this);
            UninstallVM = new UninstallViewModel(_bootstrapper, this);
            ModifyVM = new ModifyViewModel(_bootstrapper, this);
            ChangeVM = new ChangeViewModel(_bootstrapper, this);
            InstallVM = new InstallViewModel(_bootstrapper, this);
            OptionsVM = new OptionsViewModel(_bootstrapper, this);
            FinishedVM = new FinishedViewModel(_bootstrapper, this, windowDisplayer, processLauncher, windowEventAggregator);
            // Listening to FinishedVM lets a FinishState change re-raise ShowMarketingAnimation;
            // without it, the computed flag would keep a stale value for bindings.
            FinishedVM.PropertyChanged += FinishedVM_PropertyChanged;
            
            ProgressVM = new ProgressViewModel(_bootstrapper, this);
            MarketingAnimationVM = new MarketingAnimationViewModel();
            // StartAnimation is the second external input to ShowMarketingAnimation, so its
            // changes are relayed the same way.
            MarketingAnimationVM.PropertyChanged += MarketingAnimationVM_PropertyChanged;
        }

        /// <summary>
        /// Initializes the nine panel view models in construction order; MarketingAnimationVM is
        /// not part of this sequence.
        /// </summary>
        public void Initialize()
        {
            CSIsRunningVM.Initialize();
            ErrorMessageVM.Initialize();
            UninstallVM.Initialize();
            ModifyVM.Initialize();
            ChangeVM.Initialize();
            InstallVM.Initialize();
            OptionsVM.Initialize();
            FinishedVM.Initialize();
            ProgressVM.Initialize();
        }

        public InstallState CurrentInstallState
        {
            get { return _currentInstallState; }
            set
            {
                // The dependent notification is raised only when SetProperty reports a change,
                // because ShowMarketingAnimation reads CurrentInstallState.
                if (SetProperty(ref _currentInstallState, value, nameof(CurrentInstallState)))
                {
                    // some other functions depend on the currently selected installation state
                    OnPropertyChanged(nameof(ShowMarketingAnimation));
                }
            }
        }

        public CSIsRunningViewModel CSIsRunningVM
        {
            get { return _CSIsRunningVM; }
            set { SetProperty(ref _CSIsRunningVM, value, nameof(CSIsRunningVM)); }
        }

        public ErrorMessageViewModel ErrorMessageVM
        {
            get { return _errorMessageVM; }
            set { SetProperty(ref _errorMessageVM, value, nameof(ErrorMessageVM)); }
        }

        public UninstallViewModel UninstallVM
        {
            get { return _uninstallViewModel; }
            set { SetProperty(ref _uninstallViewModel, value, nameof(UninstallVM)); }
        }

        public ModifyViewModel ModifyVM
        {
            get { return _modifyVM; }
            set { SetProperty(ref _modifyVM, value, nameof(ModifyVM)); }
        }

        public ChangeViewModel ChangeVM
        {
            get { return _changeVM; }
            set { SetProperty(ref _changeVM, value, nameof(ChangeVM)); }
        }

        public InstallViewModel InstallVM
        {
            get { return _installVM; }
            set { SetProperty(ref _installVM, value, nameof(InstallVM)); }
        }

        public OptionsViewModel OptionsVM
        {
            get { return _optionsVM; }
            set { SetProperty(ref _optionsVM, value, nameof(OptionsVM)); }
        }

        public FinishedViewModel FinishedVM
        {
            get { return _finishedVM; }
            set { SetProperty(ref _finishedVM, value, nameof(FinishedVM)); }
        }

        public ProgressViewModel ProgressVM
        {
            get { return _progressVM; }
            set { SetProperty(ref _progressVM, value, nameof(ProgressVM)); }
        }

        public MarketingAnimationViewModel MarketingAnimationVM
        {
            get { return _marketingAnimationVM; }
            set { SetProperty(ref _marketingAnimationVM, value, nameof(MarketingAnimationVM)); }
        }

        /// <summary>
        /// True only while StartAnimation is set and the state is either Progress, or Finished with
        /// any FinishState other than Cancel. For example, StartAnimation true, state Finished and
        /// FinishState Cancel gives false, while the same values with state Progress give true. All
        /// three inputs have a change path that re-raises this property.
        /// </summary>
        public bool ShowMarketingAnimation => MarketingAnimationVM.StartAnimation && ((CurrentInstallState == InstallState.Finished && FinishedVM.FinishState != FinishState.Cancel) || CurrentInstallState == InstallState.Progress);

        /// <summary>
        /// The property name is filtered so that only StartAnimation changes refresh the computed
        /// flag.
        /// </summary>
        private void MarketingAnimationVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(MarketingAnimationVM.StartAnimation))
            {
                OnPropertyChanged(nameof(ShowMarketingAnimation));
            }
        }

        private void FinishedVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FinishedVM.FinishState))
            {
                OnPropertyChanged(nameof(ShowMarketingAnimation));
            }
        }

        /// <summary>
        /// Panels call this to navigate. It goes through the property setter so that change
        /// notifications fire.
        /// </summary>
        public void SetInstallState(InstallState state) 
        {
            CurrentInstallState = state;
        }
    }
}
