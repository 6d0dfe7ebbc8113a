/*
 * Backs the main window. It lists applications that have valid config files, preselects one named
 * on the command line, and exposes commands that open the upload dialog, delete license caches or
 * open licensing diagnostics. The three product commands are enabled only while an application is
 * selected. Each of them passes the current selection to UpdateConfigProperties before doing its
 * work.
 */
using System.Collections.Generic;
using SupportTool.Helpers;
using System.Diagnostics;
using System.Linq;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using System;
using System.Windows;

namespace SupportTool.Main
{
    class MainViewModel : ViewModelBase
    {
        private string _selectedApplication;
        private readonly ConfigFileHelper _configFileHelper;
        private RelayCommand _sendFilesCommand;
        private RelayCommand _deleteLicenseCachesCommand;
        private RelayCommand _runLicenseDiagCommand;
        private RelayCommand _closeCommand;
        private RelayCommand _helpCommand;

        public string SelectedApplication
        {
            get => _selectedApplication;
            set => SetProperty(ref _selectedApplication, value, nameof(SelectedApplication));
        }

        public List<string> Applications { get; set; }
        /// <summary>
        /// Shared by the three CanExecute checks below; a null, empty or whitespace selection
        /// disables them all.
        /// </summary>
        private bool ProductIsSelected => !string.IsNullOrWhiteSpace(SelectedApplication);

        public MainViewModel(ConfigFileHelper configFileHelper)
        {
            _configFileHelper = configFileHelper;

            InitializeApplicationList();
            // Must follow InitializeApplicationList, since the command line is matched against
            // Applications.
            SelectedApplication = DetermineLaunchSource();
        }

        private void InitializeApplicationList()
        {
            Applications = _configFileHelper?.GetAppsWithValidConfigFiles();
        }

        private string DetermineLaunchSource()
        {
            string[] arguments = Environment.GetCommandLineArgs();

            // Element 0 is the program path, so a length of one means no arguments were given.
            if (arguments.Length <= 1)
            {
                return null;
            }

            // Matching is exact and case-sensitive: with arguments Foo and AppName, and AppName
            // listed, AppName is chosen. No match, or a null list, gives null and leaves nothing
            // selected.
            return arguments.FirstOrDefault(arg => Applications != null && Applications.Contains(arg));
        }

        public RelayCommand SendFilesCommand =>
            _sendFilesCommand ?? (_sendFilesCommand = new RelayCommand(() =>
            {
                _configFileHelper?.UpdateConfigProperties(SelectedApplication);

                // ShowDialog blocks until the dialog closes; the UploadViewModel starts collecting
                // as soon as it is constructed, so work is under way when the dialog appears.
                UploadDialog dialog = new UploadDialog
                {
                    DataContext = new UploadViewModel(new Manager()),
                    ShowInTaskbar = false,
                    Owner = System.Windows.Application.Current?.MainWindow
                };

                dialog.ShowDialog();
            }, CanSendFiles));

        public RelayCommand DeleteLicenseCachesCommand =>
            _deleteLicenseCachesCommand ?? (_deleteLicenseCachesCommand = new RelayCommand(() =>
            {
                _configFileHelper?.UpdateConfigProperties(SelectedApplication);

                // A null or empty list is reported as a config error instead of asking to delete.
                List<string> caches = ConfigFileHelper.GetLicenseCachePaths();

                if (caches != null && caches.Count > 0)
                {
                    string messageString = string.Format(Resources.DeleteLicenseCachesWarningText, SelectedApplication);
                    string titleString = Resources.ObsaDexSupportTitleText;

                    if (MessageBox.Show(messageString, titleString, MessageBoxButton.YesNo, MessageBoxImage.Exclamation,
                                    MessageBoxResult.Yes) == MessageBoxResult.Yes)
                    {
                        // Caches are deleted only when CloseProduct reports the product closed;
                        // the list is fetched again rather than reusing caches.
                        if (ProcessHelper.CloseProduct())
                        {
                            ConfigFileHelper.GetLicenseCachePaths().ForEach(LicensingHelper.DeleteLicenseCache);
                        }
                        else
                        {
                            MessageBox.Show(string.Format(Resources.CloseProductErrorMessage, SelectedApplication), titleString,
                                MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.Yes);
                        }
                    }
                }
                else
                {
                    string messageString = string.Format(Resources.ConfigErrorMessage, SelectedApplication);
                    string titleString = Resources.ObsaDexSupportTitleText;

                    MessageBox.Show(messageString, titleString, MessageBoxButton.OK, MessageBoxImage.Exclamation,
                        MessageBoxResult.Yes);
                }


            }, CanDeleteLicenseCaches));

        public RelayCommand RunLicenseDiagCommand =>
            _runLicenseDiagCommand ?? (_runLicenseDiagCommand = new RelayCommand(() =>
            {
                _configFileHelper?.UpdateConfigProperties(SelectedApplication);

                LicensingDiagnosticsDialog dialog = new LicensingDiagnosticsDialog
                {
                    DataContext = new LicensingDiagnosticsViewModel(new Manager(), SelectedApplication),
                    ShowInTaskbar = false,
                    Owner = System.Windows.Application.Current?.MainWindow
                };

                dialog.ShowDialog();
            }, CanRunLicenseDiag));

        /// <summary>
        /// Reads Application.Current.MainWindow on first access, so it closes whichever window was
        /// main at that moment.
        /// </summary>
        public RelayCommand CloseCommand =>
            _closeCommand ?? (_closeCommand = new RelayCommand(System.Windows.Application.Current.MainWindow.Close));

        public RelayCommand HelpCommand => _helpCommand ?? (_helpCommand = new RelayCommand(() =>
        {
            // The help link is built from the first three parts of the program version and opened
            // through the shell, which hands it to the default handler.
            var helpVersion = VersionHelper.FirstThreeNumbersOfProgramVersion();
            Process.Start(new ProcessStartInfo(RedirectHelper.HelpRedirect("HELP_SUPPORTTOOL", helpVersion, "supporttool", "enu", "win")) { UseShellExecute = true });
        }));

        private bool CanSendFiles()
        {
            return ProductIsSelected;
        }

        private bool CanDeleteLicenseCaches()
        {
            return ProductIsSelected;
        }

        private bool CanRunLicenseDiag()
        {
            return ProductIsSelected;
        }
    }
}
