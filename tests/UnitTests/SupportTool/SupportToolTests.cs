/*
 * Runs the support tool's configuration lookup, file collection, zipping and license cache
 * deletion against a temp folder tree, with shell scripts named DxDiag.exe and MSInfo32.exe on
 * PATH standing in for the Windows tools. The constructor makes the configs and desktop folders
 * and points XDG_DESKTOP_DIR at the desktop. WriteConfig saves a product JSON into the configs
 * folder, UpdateConfigProperties selects a product, and the view models or Manager then act on
 * that selection. Environment variables and the static Product.Default are process-wide, so
 * Dispose restores them and removes the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Threading;
using SupportTool;
using SupportTool.Helpers;
using SupportTool.Main;
using SupportTool.Properties;
using Xunit;

namespace UnitTests.SupportTool
{
    /// <summary>
    /// The support tool's jobs on this machine: the configuration folder, the desktop and the Windows
    /// tools on PATH (small scripts named DxDiag.exe and MSInfo32.exe) all point into a temp folder.
    /// </summary>
    public class SupportToolTests : IDisposable
    {
        /// <summary>
        /// Each instance gets its own Guid-named folder, so runs do not share files.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "SupportToolTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _configs;
        private readonly string _desktop;
        /// <summary>
        /// Read before any test changes them, so Dispose can restore the values seen at
        /// construction.
        /// </summary>
        private readonly string _oldPath = Environment.GetEnvironmentVariable("PATH");
        private readonly string _oldDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");

        public SupportToolTests()
        {
            _configs = Directory.CreateDirectory(Path.Combine(_root, "Configs")).FullName;
            _desktop = Directory.CreateDirectory(Path.Combine(_root, "Desktop")).FullName;
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", _desktop);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", _oldPath);
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", _oldDesktop);
            // Product.Default is static, and replacing it keeps the product one test selected from
            // reaching the next.
            Product.Default = new Product();
            Directory.Delete(_root, true);
        }

        private string MakeDir(string name, params string[] files)
        {
            string dir = Directory.CreateDirectory(Path.Combine(_root, name)).FullName;
            foreach (string file in files)
            {
                File.WriteAllText(Path.Combine(dir, file), file);
            }
            return dir;
        }

        /// <summary>
        /// Builds a product whose feature file and dump folder exist, whose RegInfo path does not,
        /// and whose diagnostic name is unique. It then saves the product as &lt;name&gt;.json in
        /// the folder handed to ConfigFileHelper.
        /// </summary>
        private Product WriteConfig(string productName, List<string> caches, List<string> customPaths = null)
        {
            var product = new Product
            {
                ProductName = productName,
                ProductMajorVersion = "1",
                FeaturePath = Path.Combine(MakeDir(productName + "Features", "features.json"), "features.json"),
                RegInfoPath = Path.Combine(_root, "missing", "RegInfo.ini"),
                ProductDiag = "Diag" + Guid.NewGuid().ToString("N"),
                CrashDumpPath = MakeDir(productName + "Dumps"),
                LicenseCachePaths = caches,
                CustomPaths = customPaths ?? new List<string>()
            };
            File.WriteAllText(Path.Combine(_configs, productName + ".json"), JsonSerializer.Serialize(product));
            return product;
        }

        /// <summary>
        /// Writes both tool names as executable sh scripts that run the given command, and puts
        /// their folder first on PATH so these scripts are found before any other tool of that
        /// name. The scripts the tests pass write to "$2", the second argument the tool is started
        /// with.
        /// </summary>
        private void PutToolsOnPath(string script)
        {
            string tools = MakeDir("tools");
            foreach (string tool in new[] { "DxDiag.exe", "MSInfo32.exe" })
            {
                string path = Path.Combine(tools, tool);
                File.WriteAllText(path, "#!/bin/sh\n" + script + "\n");
                // Without the execute bit the scripts could not be started.
                File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            }
            Environment.SetEnvironmentVariable("PATH", tools + Path.PathSeparator + _oldPath);
        }

        private string[] DesktopZipEntries()
        {
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(_desktop, "ObsaDexSupport.zip")))
            {
                // Separators are normalized to '/' and names are sorted, so comparisons depend on
                // neither platform nor archive order.
                return zip.Entries.Select(entry => entry.FullName.Replace('\\', '/')).OrderBy(name => name).ToArray();
            }
        }

        /// <summary>
        /// Mirrors how collected copies are named: every character not allowed in a file name
        /// becomes '_'. On Linux that is '/' and the null char, so /tmp/a/cache becomes
        /// _tmp_a_cache.
        /// </summary>
        private static string Flat(string path)
        {
            return string.Concat(path.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
        }

        [Fact]
        public void ProductsAreListedFromValidConfigFilesAndOneIsSelectedFromTheCommandLine()
        {
            // A product named as one of this process's own arguments stands for the tool started
            // with that product on its command line.
            string argument = Environment.GetCommandLineArgs().Skip(1).First(arg => arg.All(char.IsLetterOrDigit));
            WriteConfig("Alpha", new List<string>());
            WriteConfig(argument, new List<string>());
            // Beta is rewritten with a blank crash dump path and Gamma is not JSON, so neither may
            // be listed.
            Product invalid = WriteConfig("Beta", new List<string>());
            invalid.CrashDumpPath = " ";
            File.WriteAllText(Path.Combine(_configs, "Beta.json"), JsonSerializer.Serialize(invalid));
            File.WriteAllText(Path.Combine(_configs, "Gamma.json"), "{ not json");

            var main = new MainViewModel(new ConfigFileHelper(_configs));

            // Applications is compared in case-insensitive name order.
            Assert.Equal(new[] { "Alpha", argument }.OrderBy(name => name, StringComparer.OrdinalIgnoreCase), main.Applications);
            Assert.Equal(argument, main.SelectedApplication);
            // The configuration files shipped beside the tool are all valid.
            Assert.Equal(new[] { "Camtasia", "Snagit" },
                new ConfigFileHelper(Path.Combine(AppContext.BaseDirectory, "Configs")).GetAppsWithValidConfigFiles());
        }

        [Fact]
        public void CollectionRunIsZippedAndMovedToTheDesktop()
        {
            string cache = MakeDir("cache", "license.dat");
            string logs = MakeDir("logs", "app.log");
            Directory.CreateDirectory(Path.Combine(logs, "sub"));
            File.WriteAllText(Path.Combine(logs, "sub", "deep.log"), "deep");
            string single = Path.Combine(MakeDir("single", "settings.xml"), "settings.xml");
            // The custom paths mix a folder, a single file and a path that doesn't exist, and the
            // missing one must not stop the run.
            Product config = WriteConfig("Alpha", new List<string> { cache }, new List<string> { logs, single, Path.Combine(_root, "nowhere") });
            File.WriteAllText(Path.Combine(config.CrashDumpPath, "crash.dmp"), "dump");
            string diag = Path.Combine(Path.GetTempPath(), config.ProductDiag + ".log");
            File.WriteAllText(diag, "diag");
            PutToolsOnPath("echo report > \"$2\"");
            new ConfigFileHelper(_configs).UpdateConfigProperties("Alpha");

            var upload = new UploadViewModel(new Manager());

            // Collection starts from the view model's constructor and runs in the background, so
            // the test polls ProcessRunning for up to 30 seconds.
            Assert.True(SpinWait.SpinUntil(() => !upload.ProcessRunning, TimeSpan.FromSeconds(30)));
            Assert.Equal(Resources.SavedHeader, upload.ProgressHeaderText);
            Assert.Equal(string.Format(Resources.SavedMessage, "ObsaDexSupport.zip"), upload.ProgressMessageText);
            // Copies are named for their whole source path, moved tool outputs for their file name;
            // of a custom folder only the top-level files are taken.
            Assert.Equal(new[]
            {
                Flat(cache) + "/license.dat", Flat(Path.Combine(config.CrashDumpPath, "crash.dmp")), "DxDiag.txt",
                config.ProductDiag + ".log", Flat(config.FeaturePath), Flat(logs) + "/app.log", "MSInfo32.nfo", Flat(single)
            }.OrderBy(name => name), DesktopZipEntries());
            // The product diagnostic is moved out of temp; the crash dump is only copied.
            Assert.False(File.Exists(diag));
            Assert.True(File.Exists(Path.Combine(config.CrashDumpPath, "crash.dmp")));
            // The zip is built in temp and is expected to be gone from there once it is on the
            // desktop.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "ObsaDexSupport.zip")));
        }

        [Fact]
        public void FailingToolStopsTheCollectionAndNothingIsSent()
        {
            WriteConfig("Alpha", new List<string>());
            PutToolsOnPath("exit 3");
            new ConfigFileHelper(_configs).UpdateConfigProperties("Alpha");
            var manager = new Manager();
            // Created first, so CollectFiles has a workspace to put files in.
            manager.CreateTempWorkspace();

            Exception failure = Assert.ThrowsAny<Exception>(manager.CollectFiles);

            // The message names the failing tool and the exit code the script returned.
            Assert.Equal("DxDiag.exe failed with exit code 3", failure.Message);
            // Without a zip the send fails without touching the desktop, which is what drives the retry.
            Assert.Equal(SendResult.Fail, manager.SendFiles(new SendToDesktop()));
            Assert.Empty(Directory.EnumerateFileSystemEntries(_desktop));
            // The test made the workspace itself, so it removes it itself.
            manager.CleanUp();
        }

        [Fact]
        public void AFailingToolEndsTheRunSoTheWindowCanClose()
        {
            WriteConfig("Alpha", new List<string>());
            PutToolsOnPath("exit 3");
            new ConfigFileHelper(_configs).UpdateConfigProperties("Alpha");

            // Even with the tool failing, ProcessRunning must still go false, or the wait below
            // times out.
            var upload = new UploadViewModel(new Manager());

            Assert.True(SpinWait.SpinUntil(() => !upload.ProcessRunning, TimeSpan.FromSeconds(30)));
        }

        [Fact]
        public void TheFirstCloseAfterASavedRunClosesTheWindow()
        {
            WriteConfig("Alpha", new List<string>());
            PutToolsOnPath("echo report > \"$2\"");
            new ConfigFileHelper(_configs).UpdateConfigProperties("Alpha");
            var upload = new UploadViewModel(new Manager());
            Assert.True(SpinWait.SpinUntil(() => !upload.ProcessRunning, TimeSpan.FromSeconds(30)));
            var closing = new CancelEventArgs();

            // Closing after a saved run must not be cancelled, and the saved header must stay in
            // place.
            upload.WindowClosing.Execute(closing);

            Assert.False(closing.Cancel);
            Assert.Equal(Resources.SavedHeader, upload.ProgressHeaderText);
        }

        [Fact]
        public void OnlyTheSelectedProductsLicenseCachesAreFoundAndDeleted()
        {
            string alphaCache = MakeDir("alphaCache", "license.dat");
            string betaCache = MakeDir("betaCache", "license.dat");
            string alphaFile = Path.Combine(MakeDir("alphaFile", "token.bin"), "token.bin");
            // Alpha's caches are a folder and a single file, and Beta's cache must survive Alpha's
            // deletion.
            WriteConfig("Alpha", new List<string> { alphaCache, alphaFile });
            WriteConfig("Beta", new List<string> { betaCache });
            var helper = new ConfigFileHelper(_configs);

            helper.UpdateConfigProperties("Alpha");
            Assert.Equal(new[] { alphaCache, alphaFile }, ConfigFileHelper.GetLicenseCachePaths());
            // GetLicenseCachePaths is static and follows the product last passed to
            // UpdateConfigProperties.
            ConfigFileHelper.GetLicenseCachePaths().ForEach(LicensingHelper.DeleteLicenseCache);

            Assert.False(Directory.Exists(alphaCache));
            Assert.False(File.Exists(alphaFile));
            Assert.True(File.Exists(Path.Combine(betaCache, "license.dat")));
            // A product with no configuration file names no caches: the tool shows its configuration
            // error instead of deleting anything.
            helper.UpdateConfigProperties("Delta");
            Assert.Empty(ConfigFileHelper.GetLicenseCachePaths());
            Assert.Empty(ConfigFileHelper.GetCustomPaths());
        }

        [Fact]
        public void LicenseDiagnosticSavesTheProductsCachesToTheDesktop()
        {
            string cache = MakeDir("cache", "license.dat");
            // The second cache path does not exist, so only the existing cache may end up in the
            // zip.
            WriteConfig("Alpha", new List<string> { cache, Path.Combine(_root, "gone") });
            new ConfigFileHelper(_configs).UpdateConfigProperties("Alpha");

            // The diagnostic starts from the constructor and is awaited by polling ProcessRunning,
            // just as the upload run is.
            var diagnostics = new LicensingDiagnosticsViewModel(new Manager(), "Alpha");

            Assert.True(SpinWait.SpinUntil(() => !diagnostics.ProcessRunning, TimeSpan.FromSeconds(30)));
            Assert.Equal(Resources.SavedHeader, diagnostics.ResultHeaderText);
            Assert.Equal(new[] { Flat(cache) + "/license.dat" }, DesktopZipEntries());
        }
    }
}
