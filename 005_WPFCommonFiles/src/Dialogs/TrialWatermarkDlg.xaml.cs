using System;
using System.Windows;
using System.Windows.Input;
using InteropDependencies.Registration;
using Prism.Events;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Production;
using WPFCommonFiles.ViewModel;
using IRegistrationGate = InteropDependencies.Registration.IRegistrationGate;
using ITrialWatermarkGate = InteropDependencies.Registration.ITrialWatermarkGate;

namespace WPFCommonFiles.Dialogs
{
    /// <summary>
    /// Interaction logic for TrialWatermarkDlg.xaml
    /// </summary>
    public partial class TrialWatermarkDlg : Window, ITrialWatermarkDlg
    {
        /// <summary>
        /// Verifies the typed licence key; the dialog closes without watermark only when it reports
        /// success.
        /// </summary>
        private readonly IProductUnlocker _unlocker;
        private readonly IRegistrationGate _registrationGate;
        private readonly TrialWatermarkDlgViewModel _ViewModel;

        /// <summary>
        /// Starts as CancelProduction so that closing the window any other way than the two buttons
        /// or key validation means no production.
        /// </summary>
        private TrialWatermarkDlgResult _Result;
        /// <summary>
        /// Guards the Loaded handler so its body runs once even if the window is loaded again.
        /// </summary>
        private bool _MetricsSent;

        /// <summary>
        /// public constructor for TrialWatermarkDlg
        /// </summary>
        /// <param name="trialWatermarkGate"></param>
        /// <param name="identityService"></param>
        /// <param name="eventAggregator"></param>
        /// <param name="registrationGate"></param>
        /// <param name="unlocker"></param>
        /// <param name="exportWatermarkDlgStringProvider"></param>
        /// <param name="simulateOffline"></param>
        public TrialWatermarkDlg(ITrialWatermarkGate trialWatermarkGate, IIdentityService identityService,
            IEventAggregator eventAggregator, IRegistrationGate registrationGate, IProductUnlocker unlocker,
            IExportWatermarkDlgStringProvider exportWatermarkDlgStringProvider, DataTypes.ISimulateOffline simulateOffline)
        {
            InitializeComponent();

            _unlocker = unlocker ?? throw new ArgumentNullException(nameof(unlocker));
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));

            _ViewModel = new TrialWatermarkDlgViewModel(trialWatermarkGate, identityService, exportWatermarkDlgStringProvider, eventAggregator, simulateOffline);
            DataContext = _ViewModel;

            // Centres the dialog over the main window, as WindowStartupLocation is CenterOwner.
            Owner = Application.Current.MainWindow;

            _Result = TrialWatermarkDlgResult.CancelProduction;
            _MetricsSent = false;

            KeyDown += TrialWatermarkDlg_KeyDown;
            Loaded += TrialWatermarkDlg_Loaded;
            Closing += TrialWatermarkDlg_Closing;

            // Subscribed on the gate instance passed in; removed again in Closing so the gate does
            // not keep a closed dialog alive or call Close on it.
            registrationGate.KeyValidated += RegistrationGate_KeyValidated;
        }

        private void TrialWatermarkDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _registrationGate.KeyValidated -= RegistrationGate_KeyValidated;
        }

        /// <summary>
        /// Method returns result (produce, produce with watermark or don't produce)
        /// </summary>
        public TrialWatermarkDlgResult GetResult()
        {
            return _Result;
        }

        private void TrialWatermarkDlg_Loaded(object sender, RoutedEventArgs e)
        {
            if (_MetricsSent)
            {
                return;
            }

            _MetricsSent = true;
        }

        // On escape key down we will return CancelProduction.  This is to support keyboard use when the dialog is dismissed
        // using the mouse.  Because the escape key is not handled by the button (since it may functionally cancel the telent
        // connection on a web failure), on invoking the dialog without pressing a specific modal control, we must default
        // to canceling production
        private void TrialWatermarkDlg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                _Result = TrialWatermarkDlgResult.CancelProduction;
                Close();
            }
        }

        private void ProduceWithoutWatermark_Clicked(object sender, RoutedEventArgs e)
        {
            // A failed unlock leaves the dialog open with the result unchanged, so the user can
            // correct the key or pick another option.
            if (!UnlockProduct(_ViewModel.LicenseKey))
            {
                return;
            }

            _Result = TrialWatermarkDlgResult.ProduceWithoutWatermark;
            Close();
        }

        private void Close_Clicked(object sender, RoutedEventArgs e)
        {
            _Result = TrialWatermarkDlgResult.CancelProduction;
            Close();
        }

        private void ProduceWithWatermark_Clicked(object sender, RoutedEventArgs e)
        {
            _Result = TrialWatermarkDlgResult.ProduceWithWatermark;
            Close();
        }

        private void RegistrationGate_KeyValidated(object sender, EventArgs e)
        {
            // KeyValidated may be raised off the UI thread, so setting the result and closing are
            // marshalled to the dialog's dispatcher.
            Dispatcher.BeginInvoke(() =>
            {
                _Result = TrialWatermarkDlgResult.ProduceWithoutWatermark;
                Close();
            });
        }

        private bool UnlockProduct(string licenseKey)
        {
            // The dialog itself is passed to the unlocker, so any UI it shows can belong to this
            // window.
            return _unlocker.Unlock(licenseKey, this);
        }
    }
}
