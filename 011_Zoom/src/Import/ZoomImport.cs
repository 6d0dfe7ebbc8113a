using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Import;
using PluginCommon.Utils;
using Zoom.Authentication;
using Zoom.Cryptography;
using Zoom.DataTypes;
using Zoom.EventArgs;
using Zoom.Factories;
using Zoom.ZoomAPI;

namespace Zoom.Import
{
    /// <summary>
    /// Import module: reads the preferences, and hands every downloaded set of recordings to the
    /// host's import listener, reporting a set with a failed file as unsuccessful.
    /// </summary>
    internal sealed class ZoomImport : ObsaDexImport
    {
        private const string ImportToRevSpec = "importToRev";

        private IImportListener _listener;

        public ZoomImport(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
            : this(plugin, appContextProvider, moduleId, CreateDownloader())
        {
        }

        /// <summary>
        /// Recordings are downloaded with the plug-in's own sign-in (production service, the
        /// system browser) into the Recordings folder beside the preferences.
        /// </summary>
        private static IDownloader CreateDownloader()
        {
            var requestHelper = new RequestHelper();
            var authenticationManager = new ZoomAuthenticationManager(requestHelper, new PkceFactory(), new SessionKeyCreator(), new EnvelopeCrypto(),
                url => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true }) != null, null);
            return new Downloader(new DownloadJobFactory(new DownloadAPI(authenticationManager, requestHelper),
                new CreatedFilesAndDirectories(Path.Combine(SettingsDirectory, "Recordings"))));
        }

        internal ZoomImport(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId, IDownloader downloader)
            : base(plugin, appContextProvider, moduleId)
        {
            if (downloader == null)
                return;
            DownloadManager = new DownloadManager(downloader);
            downloader.DownloadingFinished += OnDownloadingFinished;
        }

        public DownloadManager DownloadManager { get; }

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
            return Task.CompletedTask;
        }

        private void OnDownloadingFinished(object sender, DownloadInformationEventArgs e)
        {
            var downloads = e.DownloadInformationSet.DownloadInformations;
            var downloaded = downloads.Where(d => d.FilePath != null).ToList();
            var specs = e.DownloadInformationSet.ImportType == ImportType.ImportToRev
                ? new[] {ImportToRevSpec}
                : new string[0];
            _listener?.ImportComplete(downloaded.Select(d => d.FilePath), downloaded.Select(d => d.FileNameNoPath),
                downloaded.Count == downloads.Count, specs);
        }
    }
}
