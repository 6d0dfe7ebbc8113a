/*
 * Runs the installer's main window on top of the bootstrapper. The constructor builds the view
 * model, detects blocking applications and stores "Install" in the TSC_BOOTSTRAPPER_INTERNAL_STATE
 * string variable. That string is the mode shared by SetupProgressPanelState,
 * SetupFinishedPanelState, btnRetry_Click and the cancel dialog, which rewrites it to "Cancel".
 * Visual states on MainGrid follow the view model through GoToStates. Once the user confirms exit,
 * IsCancelling makes CheckForCancelMessage turn every result into Result.Cancel, and closing the
 * window always quits the bootstrapper with exit code 0.
 */
namespace CamtasiaInstallerUI
{
    using System;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using CamtasiaInstallerUI.Windows;
    using WixToolset.BootstrapperApplicationApi;
    using CamtasiaInstallerUI.DataTypes;
    using CamtasiaInstallerUI.ViewModel;
    using CamtasiaInstallerUI.Helpers;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class InstallerMainWindow : System.Windows.Window
    {
        private readonly CamtasiaBootstrapperApplication Bootstrapper;
        public bool IsWorking { get; set; }
        public bool IsCancelling { get; set; }
        public bool HasError { get; set; }

        /// <summary>
        /// Shared with the view model; its CloseMainWindowRequested event closes this window.
        /// </summary>
        private readonly IWindowEventAggregator _windowEventAggregator;

        public InstallerMainWindow(CamtasiaBootstrapperApplication application)
        {
            Bootstrapper = application;

            _windowEventAggregator = new WindowEventAggregator();
            // The view model goes into DataContext before InitializeComponent, so it is already
            // present when the XAML is loaded.
            ViewModel = new MainWindowViewModel(Bootstrapper, new WindowDisplayer(), new ProcessLauncher(), _windowEventAggregator);

            InitializeComponent();

            IsWorking = false;
            IsCancelling = false;
            HasError = false;

            // Detection runs once here; btnRetry_Click repeats it on request.
            ViewModel.CSIsRunningVM.BlockingApplications = CamtasiaRunningHelper.DetectCamtasia();
            // Every later switch on this variable starts from this value until retry or the cancel
            // dialog rewrites it.
            Bootstrapper.SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Install");

            // A cancel request from the progress panel uses the same confirmation dialog as the
            // close button.
            ProgressPanel.SetCancelSetupHandler(delegate { ShowCancelWindow(); });

            _windowEventAggregator.CloseMainWindowRequested += CloseMainWindowRequested;

            // The states declared on MainGrid show the panel of the install state and the marketing
            // animation; the window goes to them now and at each change of the view model.
            ViewModel.PropertyChanged += (_, __) => GoToStates();
            GoToStates();
        }

        private void GoToStates()
        {
            // Builds the state name from the install state, e.g. ErrorMessage gives
            // "MainPage_ErrorVisible" and Finished gives "MainPage_FinishedVisible".
            var page = ViewModel.CurrentInstallState switch { InstallState.CSIsRunning => "CamtasiaIsRunning", InstallState.ErrorMessage => "Error", var state => state.ToString() };
            // Passing false switches states without playing transitions.
            VisualStateManager.GoToElementState(MainGrid, "MainPage_" + page + "Visible", false);
            VisualStateManager.GoToElementState(MainGrid, ViewModel.ShowMarketingAnimation ? "MarketingAnimation_Visible" : "MarketingAnimation_NotVisible", false);
        }

        private void CloseMainWindowRequested(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads through DataContext, so it is null if DataContext holds anything other than a
        /// MainWindowViewModel.
        /// </summary>
        public MainWindowViewModel ViewModel
        {
            get
            {
                return this.DataContext as MainWindowViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Maps the shared mode string to a progress state; an unset or unknown value falls into
        /// the Install branch, which also starts the marketing animation.
        /// </summary>
        public void SetupProgressPanelState()
        {
            switch (Bootstrapper.GetString("TSC_BOOTSTRAPPER_INTERNAL_STATE"))
            {
                case "Install": default: ViewModel.ProgressVM.ProgressState = ProgressState.Prepare; ViewModel.MarketingAnimationVM.StartAnimation = true; break;
                case "Modify": ViewModel.ProgressVM.ProgressState = ProgressState.Modify; break;
                case "Repair": ViewModel.ProgressVM.ProgressState = ProgressState.Repair; break;
                case "Uninstall": ViewModel.ProgressVM.ProgressState = ProgressState.Uninstall; break;
                case "Cancel": ViewModel.ProgressVM.ProgressState = ProgressState.Cancel; break;
            }
        }

        /// <summary>
        /// Same mapping for the finished panel; it also clears IsWorking, so a later confirmed
        /// cancel shows the finished panel at once.
        /// </summary>
        public void SetupFinishedPanelState()
        {
            switch (Bootstrapper.GetString("TSC_BOOTSTRAPPER_INTERNAL_STATE"))
            {
                case "Install":
                default:
                    ViewModel.FinishedVM.FinishState = FinishState.Install;
                    ViewModel.MarketingAnimationVM.StartAnimation = true;
                    break;
                case "Modify": ViewModel.FinishedVM.FinishState = FinishState.Modify; break;
                case "Repair": ViewModel.FinishedVM.FinishState = FinishState.Repair; break;
                case "Uninstall": ViewModel.FinishedVM.FinishState = FinishState.Uninstall; break;
                case "Cancel": ViewModel.FinishedVM.FinishState = FinishState.Cancel; break;
            }

            IsWorking = false;
        }

        private void Background_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Finished runs Finish; a blocking application or an error closes straight away, which
        /// quits through OnWindowClosed; otherwise the user must confirm cancelling.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.CurrentInstallState == InstallState.Finished) ViewModel.FinishedVM.Finish();
            else if (ViewModel.CSIsRunningVM.BlockingApplications != RunningApplication.None || HasError)
                Close();
            else ShowCancelWindow();
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Does nothing further while an application still blocks; with the mode "Install" it
        /// returns to the Install state, with "Uninstall" it restarts Change.
        /// </summary>
        private void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CSIsRunningVM.BlockingApplications = CamtasiaRunningHelper.DetectCamtasia();

            if (ViewModel.CSIsRunningVM.BlockingApplications == RunningApplication.None)
            {
                switch (Bootstrapper.GetString("TSC_BOOTSTRAPPER_INTERNAL_STATE"))
                {
                    //We have just displayed the pre-install contents again and don't need it reset in the
                    // install panel so just set the state to Install and necessary buttons will be enabled
                    case "Install": ViewModel.CurrentInstallState = InstallState.Install; break;
                    case "Uninstall":
                        //Just restart the change process to display the preinstall content; this cause us to
                        // not have to have a method for exactly what to run on retry as this is exactly what
                        // we are already doing when loading the panel. 
                        ViewModel.CurrentInstallState = InstallState.Change;

                        //If changing from uninstall we need to set it back to uninstall mode
                        if (Bootstrapper.Command.Action == LaunchAction.Uninstall)
                        {
                            Bootstrapper.SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Uninstall");
                            ViewModel.CurrentInstallState = InstallState.Uninstall;
                        }
                        break;
                    // Other modes, such as "Modify" or "Repair", leave the install state
                    // unchanged.
                    default: break;
                }
            }
        }

        /// <summary>
        /// Exit code 0 is passed whenever the window closes, including after a cancel.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            Bootstrapper.Quit(0);
        }

        /// <summary>
        /// Holds the open dialog; the exit handler or CloseCancelWindow sets it back to null.
        /// </summary>
        SetupCancelWindow cancelWindow;
        /// <summary>
        /// Returns true when the user confirmed exit or a cancel is already under way; the resume
        /// or close buttons set DialogResult false, so it returns false.
        /// </summary>
        public bool ShowCancelWindow()
        {
            if (!IsCancelling)
            {
                cancelWindow = new SetupCancelWindow();
                cancelWindow.SetExitSetupHandler((_sender, _e) =>
                {
                    // Set first, so a second call returns true without opening another dialog and
                    // CheckForCancelMessage starts answering Cancel.
                    IsCancelling = true;
                    ViewModel.ProgressVM.ProgressState = ProgressState.Cancel;

                    Bootstrapper.SetString("TSC_BOOTSTRAPPER_INTERNAL_STATE", "Cancel");
                    // Setting DialogResult true ends the modal loop, so ShowDialog below returns
                    // true.
                    cancelWindow.DialogResult = true;
                    cancelWindow.Close();
                    cancelWindow = null;
                    ViewModel.ProgressVM.UseActualValue = true;

                    // With no work running, the finished panel is shown now; the mode is already
                    // "Cancel", so SetupFinishedPanelState picks FinishState.Cancel.
                    if (!IsWorking)
                    {
                        ViewModel.CurrentInstallState = InstallState.Finished;
                        SetupFinishedPanelState();
                    }
                });

                bool? result = cancelWindow.ShowDialog();

                if (result == true)
                {
                    return true;
                }
                else return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Only acts while a dialog is open; it also resets IsCancelling so later results pass
        /// through again.
        /// </summary>
        public void CloseCancelWindow()
        {
            if (cancelWindow != null)
            {
                IsCancelling = false;
                cancelWindow.Close();
                cancelWindow = null;
            }
        }

        /// <summary>
        /// While IsCancelling is true, any incoming result, even OK, is replaced by Result.Cancel;
        /// otherwise it is returned unchanged.
        /// </summary>
        public Result CheckForCancelMessage(Result result)
        {
            if (IsCancelling)
                return Result.Cancel;
            else
                return result;
        }
    }
}
