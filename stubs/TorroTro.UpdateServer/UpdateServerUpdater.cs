// Stand-in for the updater library's client of the update server (a server, not rebuilt). The updates
// on offer are read from a listing file that a setting names; a check answers the newest one of the
// product and ring (the client decides whether it is newer than its own version), a download copies its
// file, and installs are refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace TorroTro
{
    /// <summary>
    /// Answers checks from the updates listed in the JSON file that <see cref="UpdatesFile"/> names:
    /// an array of { "Product", "Version", "Ring", "File" }, the file relative to the listing's folder.
    /// A check answers the newest update of the product and ring, whatever the product's version, or
    /// a response without a version when there is none (or no listing).
    /// </summary>
    public class UpdateServerUpdater : IUpdater
    {
        /// <summary>
        /// The environment variable naming the listing file.
        /// </summary>
        public const string UpdatesFileVariable = "UPDATE_SERVER_UPDATES";

        private readonly Dictionary<UpdateResponse, string> _offeredFiles = new Dictionary<UpdateResponse, string>();

        public Uri ServerUri { get; set; }

        /// <summary>
        /// The listing of the updates on offer; from the setting UPDATE_SERVER_UPDATES.
        /// </summary>
        public string UpdatesFile { get; set; } = Environment.GetEnvironmentVariable(UpdatesFileVariable);

        public event EventHandler<DownloadCompletedArgs> DownloadCompleted;

        public event EventHandler<DownloadErrorArgs> DownloadError;

        public Task<UpdateResponse> CheckForUpdatesAsync(ProductInfo productInfo)
        {
            if (productInfo == null)
            {
                throw new ArgumentNullException(nameof(productInfo));
            }

            return Task.Run(() =>
            {
                var response = new UpdateResponse();
                if (string.IsNullOrEmpty(UpdatesFile) || !File.Exists(UpdatesFile))
                {
                    return response;
                }

                var newest = JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(UpdatesFile))
                    .Where(u => u["Product"] == productInfo.Name && Enum.Parse<Ring>(u["Ring"]) == productInfo.Ring)
                    .OrderByDescending(u => Version.Parse(u["Version"]))
                    .FirstOrDefault();
                if (newest != null)
                {
                    response.Version = Version.Parse(newest["Version"]);
                    lock (_offeredFiles)
                    {
                        _offeredFiles[response] = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(UpdatesFile)), newest["File"]);
                    }
                }

                return response;
            });
        }

        /// <summary>
        /// Copies the offered update's file into the download folder on another thread, reporting the
        /// percentage copied; completion or the error comes as an event.
        /// </summary>
        public void StartDownload(DownloadOptions downloadOptions, UpdateResponse updateResponse, IProgress<int> progress)
        {
            string source;
            lock (_offeredFiles)
            {
                _offeredFiles.TryGetValue(updateResponse, out source);
            }

            Task.Run(() =>
            {
                try
                {
                    if (source == null)
                    {
                        throw new InvalidOperationException("The update server offered no such update.");
                    }

                    using (var input = File.OpenRead(source))
                    using (var output = File.Create(Path.Combine(downloadOptions.DownloadFolder, Path.GetFileName(source))))
                    {
                        var buffer = new byte[81920];
                        int read;
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            progress?.Report((int)(output.Length * 100 / input.Length));
                        }
                    }

                    progress?.Report(100);
                }
                catch (Exception e)
                {
                    DownloadError?.Invoke(this, new DownloadErrorArgs(e.Message));
                    return;
                }

                DownloadCompleted?.Invoke(this, new DownloadCompletedArgs(new DownloadResult()));
            });
        }

        public void InstallUpdate(DownloadResult downloadResult)
        {
            throw new UnableToInstallUpdateException("The update server stand-in installs no update.");
        }
    }
}
