using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Import;
using PluginCommon.Utils;
using Zoom.Authentication;
using Zoom.Controllers;
using Zoom.Cryptography;
using Zoom.DataTypes;
using Zoom.EventArgs;
using Zoom.Factories;
using Zoom.Model;
using Zoom.ViewModel;
using Zoom.Windows;
using Zoom.ZoomAPI;

namespace Zoom.Import
{
    /// <summary>
    /// Import module: reads the preferences and opens the import dialog, where the user signs in,
    /// lists the cloud recordings and imports a recording group. Every downloaded set is handed to
    /// the host's import listener, a set with a failed file reported as unsuccessful. One sign-in
    /// (the plug-in's own, through the system browser) serves the listing and the downloads; the
    /// dialog's view model keeps it and the meetings for the session.
    /// </summary>
    internal sealed class ZoomImport : ObsaDexImport
    {
        private const string ImportToRevSpec = "importToRev";

        private readonly Action<ZoomImportViewModel> _showDialog;
        private readonly ZoomImportViewModel _dialogViewModel;
        private IImportListener _listener;

        public ZoomImport(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
            : this(plugin, appContextProvider, moduleId, url => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }) != null,
                Path.Combine(SettingsDirectory, "Recordings"), null)
        {
        }

        /// <summary>
        /// Recordings are downloaded into the given folder; with no dialog shower, the import dialog
        /// is shown in a window over the host's main window.
        /// </summary>
        internal ZoomImport(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId,
            Func<string, bool> openBrowser, string recordingsDirectory, Action<ZoomImportViewModel> showDialog)
            : base(plugin, appContextProvider, moduleId)
        {
            _showDialog = showDialog ?? ShowImportDialog;
            var requestHelper = new RequestHelper();
            var authenticationManager = new ZoomAuthenticationManager(requestHelper, new PkceFactory(), new SessionKeyCreator(), new EnvelopeCrypto(), openBrowser, null);
            var downloader = new Downloader(new DownloadJobFactory(new DownloadAPI(authenticationManager, requestHelper),
                new CreatedFilesAndDirectories(recordingsDirectory)));
            var downloadManager = new DownloadManager(downloader);
            downloader.DownloadingFinished += OnDownloadingFinished;
            var meetingsModel = new MeetingsModel();
            _dialogViewModel = new ZoomImportViewModel(authenticationManager,
                new MeetingsController(meetingsModel, new RecordingsAPI(authenticationManager, requestHelper)), meetingsModel, downloader, downloadManager);
        }

        /// <summary>
        /// Where the preferences file is kept.
        /// </summary>
        public static string SettingsDirectory =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zoom");

        public override Task ImportFilesAsync(IImportListener listener)
        {
            _listener = listener ?? throw new ArgumentNullException(nameof(listener));
            PreferencesManager.Initialize(SettingsDirectory);
            PreferencesManager.Read();
            _dialogViewModel.ImportType = PreferencesManager.Preferences.DefaultImportType;
            _showDialog(_dialogViewModel);
            return Task.CompletedTask;
        }

        private void ShowImportDialog(ZoomImportViewModel viewModel)
        {
            var window = new Window
            {
                Title = Plugin.Name,
                Content = new ZoomImportDialog { DataContext = viewModel },
                SizeToContent = SizeToContent.WidthAndHeight,
                Owner = Application.Current?.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            window.ShowDialog();
        }

        /// <summary>
        /// The specs name each downloaded file by its recording type ("shared_screen | path"),
        /// after "importToRev" when the files go to the bridge.
        /// </summary>
        private void OnDownloadingFinished(object sender, DownloadInformationEventArgs e)
        {
            var downloads = e.DownloadInformationSet.DownloadInformations;
            var downloaded = downloads.Where(d => d.FilePath != null).ToList();
            var specs = downloaded.Select(d => $"{d.RecordingType} | {d.FilePath}");
            if (e.DownloadInformationSet.ImportType == ImportType.ImportToRev)
                specs = new[] { ImportToRevSpec }.Concat(specs);
            _listener?.ImportComplete(downloaded.Select(d => d.FilePath), downloaded.Select(d => d.FileNameNoPath),
                downloaded.Count == downloads.Count, specs.ToList());
        }
    }
}
