/*
 * Exports plain themes with ThemeExporter to a package file and imports it with ThemeImporter into
 * another themes folder. Each test then checks which themes the provider, the disk and the import
 * events end up with. Provider builds a ThemeProvider over a folder under the test root, and
 * Importer wires an importer to that provider with its temp folders under root/temp. The test
 * doubles record conflict prompts and answer them from _replace, and the importer's events fill
 * the failed and succeeded name lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SystemWrapper.IO;
using SystemWrapper.IO.Compression;
using Theming;
using Theming.DataRepository;
using Theming.Logo;
using Theming.Model;
using Theming.Model.JsonConversion;
using Theming.ThemeActions;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Storage;
using WPFCommonFiles.WindowWrappers;
using Xunit;

namespace UnitTests.Theming
{
    /// <summary>
    /// Themes exported to a package and imported into another themes folder, through the theme
    /// provider, its file repository and reader. The product's Theme model holds WPF colours, which
    /// do not load here, so the themes are plain ones with a name, an id and a model version.
    /// </summary>
    public class ThemeImportExportTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "themes-" + Guid.NewGuid().ToString("N"));
        private readonly Serializer _serializer = new Serializer();
        private readonly List<string> _prompts = new List<string>();
        private readonly List<string> _failed = new List<string>();
        private readonly List<string> _succeeded = new List<string>();
        /// <summary>
        /// The answer Resolver gives to every replace prompt; a test sets it false to decline.
        /// </summary>
        private bool _replace = true;

        public void Dispose()
        {
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        [Fact]
        public async Task ExportedThemesAreImportedWithANameClashRenamedAndAnIdClashReplacedOnConfirmation()
        {
            var source = Provider("source");
            source.AddTheme(new PlainTheme { Name = "Brand", Id = Guid.NewGuid() });
            var webinar = new PlainTheme { Name = "Webinar", Id = Guid.NewGuid() };
            source.AddTheme(webinar);
            var package = Path.Combine(_root, "brand.camtheme");
            // Both source themes go into one package file.
            await new ThemeExporter(new DirectoryWrap(), _serializer, new FileWrap(), new ZipFileWrap()).ExportAsync(source.GetAll(), package);

            var target = Provider("target");
            // The target already holds a theme with the same name but a new id, which is expected
            // to be renamed Brand(1). It also holds a theme with Webinar's id under another name,
            // which is expected to prompt and be replaced.
            target.AddTheme(new PlainTheme { Name = "Brand", Id = Guid.NewGuid() });
            target.AddTheme(new PlainTheme { Name = "Webinar old", Id = webinar.Id });
            await Importer(target, "target").ImportThemeFileAsync(package, new Resolver(this));

            // Only the id clash prompts, and the prompt text names the theme about to be replaced.
            Assert.Single(_prompts);
            Assert.Contains("Webinar old", _prompts[0]);
            Assert.Equal(new[] { "Brand(1)", "Webinar" }, _succeeded.OrderBy(n => n));
            Assert.Empty(_failed);
            Assert.Equal(new[] { "Brand", "Brand(1)", "Webinar" }, target.GetAll().Select(t => t.Name));

            // A fresh provider on the same folder shows the result was written to disk, not just
            // kept in memory.
            var reloaded = Provider("target");
            reloaded.LoadThemesFromRepository();
            Assert.Equal(new[] { "Brand", "Brand(1)", "Webinar" }, reloaded.GetAll().Select(t => t.Name));
            // Every extraction folder under temp is expected to be removed after import.
            Assert.Empty(Directory.GetDirectories(Path.Combine(_root, "temp")));
        }

        [Fact]
        public async Task AThemeWhoseIdExistsIsLeftAloneWhenReplacingIsDeclined()
        {
            var theme = new PlainTheme { Name = "Brand", Id = Guid.NewGuid() };
            var package = await Export(theme);
            var target = Provider("target");
            target.AddTheme(new PlainTheme { Name = "Mine", Id = theme.Id });
            // Declining leaves the existing theme untouched, with no success event.
            _replace = false;

            await Importer(target, "target").ImportThemeFileAsync(package, new Resolver(this));

            Assert.Single(_prompts);
            Assert.Empty(_succeeded);
            Assert.Equal(new[] { "Mine" }, target.GetAll().Select(t => t.Name));
        }

        [Fact]
        public async Task AThemeOfAnotherModelVersionAndAFileThatIsNoPackageAreRefused()
        {
            // A theme saved with model version 9.0 is expected to be refused under its name. The
            // broken file is refused under its path, since no theme name can be read from it.
            var package = await Export(new PlainTheme { Name = "Future", Id = Guid.NewGuid(), ThemeVersion = new Version(9, 0) });
            var broken = Path.Combine(_root, "broken.camtheme");
            File.WriteAllText(broken, "not a zip archive");
            var target = Provider("target");

            await Importer(target, "target").ImportThemeFilesAsync(new[] { package, broken }, new Resolver(this));

            Assert.Equal(new[] { "Future", broken }, _failed);
            Assert.Empty(_succeeded);
            Assert.Empty(target.GetAll());
            // Refused imports must write nothing into the target folder.
            Assert.Empty(Directory.GetFiles(Path.Combine(_root, "target")));
        }

        [Fact]
        public async Task AThemeIsImportedIntoAFreshEditorsThemesFolder()
        {
            var package = await Export(new PlainTheme { Name = "Brand", Id = Guid.NewGuid() });
            var engine = new Editor.EditorEngine(Path.Combine(_root, "editor"));
            // The theme path comes from the editor's own composition container, so the import
            // targets the folder a freshly started editor would use.
            var path = global::WPFCamtasia.Initialization.EditorComposition.CreateContainer(engine.Gates).Resolve<IThemePathProvider>();
            var provider = new ThemeProvider(new ThemeFileRepository(new FileWrap(), path), _serializer, new ThemeReader(new DirectoryWrap(), new FileWrap(), _serializer), path);

            await Importer(provider, path.FilePath).ImportThemeFileAsync(package, new Resolver(this));

            Assert.Equal(new[] { "Brand" }, _succeeded);
            // Imported themes are stored as .tsctheme files.
            Assert.Single(Directory.GetFiles(path.FilePath, "*.tsctheme"));
        }

        /// <summary>
        /// Creates the folder and builds a provider whose repository and reader both use it.
        /// </summary>
        private ThemeProvider Provider(string folder)
        {
            var path = new ThemeDirectoryProvider(Directory.CreateDirectory(Path.Combine(_root, folder)).FullName);
            return new ThemeProvider(new ThemeFileRepository(new FileWrap(), path), _serializer,
                new ThemeReader(new DirectoryWrap(), new FileWrap(), _serializer), path);
        }

        /// <summary>
        /// Builds the importer on the folder the test names, the same one its provider uses, so
        /// saved themes land where the provider reads them. The logo importer and the importer each
        /// get a predicate that always returns true, and neither gets real windows or analytics.
        /// </summary>
        private ThemeImporter Importer(IThemeProvider provider, string folder)
        {
            var path = new ThemeDirectoryProvider(Path.Combine(_root, folder));
            var importer = new ThemeImporter(new ZipFileWrap(), _serializer, new FileWrap(), new DirectoryWrap(),
                new LogoImporter(new GuidHelper(), new DirectoryWrap(), new FileWrap(), _ => true, path),
                provider, path, new TempFolders(Path.Combine(_root, "temp")), _ => true, new NoWindows(), new NoAnalytics());
            // The handlers append to instance lists, which start empty in each test because xUnit
            // makes a new instance per test.
            importer.ImportFailed += (s, e) => _failed.Add(e.ThemeName);
            importer.ImportSucceeded += (s, e) => _succeeded.Add(e.ThemeName);
            return importer;
        }

        private async Task<string> Export(ITheme theme)
        {
            // Each export goes to its own Guid-named package, and the root is created first since
            // no Provider may have made it yet.
            var package = Path.Combine(_root, Guid.NewGuid().ToString("N") + ".camtheme");
            Directory.CreateDirectory(_root);
            await new ThemeExporter(new DirectoryWrap(), _serializer, new FileWrap(), new ZipFileWrap()).ExportAsync(new[] { theme }, package);
            return package;
        }

        /// <summary>
        /// A theme without resources or tags: the getters return empty lists, so export has only
        /// the JSON to pack, and the mutators throw if called.
        /// </summary>
        private sealed class PlainTheme : ITheme
        {
            public string Name { get; set; }
            public Guid Id { get; set; }
            /// <summary>
            /// VersionConverter writes the Version as a string, so it round-trips through
            /// Newtonsoft JSON.
            /// </summary>
            [JsonConverter(typeof(VersionConverter))]
            public Version ThemeVersion { get; set; } = ThemeModelVersion.ModelVersion;
            public ICollection<IThemeResource<T>> GetResources<T>() => new List<IThemeResource<T>>();
            public IThemeResource<T> AddResource<T>(T resource, string name) => throw new NotSupportedException();
            public void RemoveResource<T>(IThemeResource<T> resource) => throw new NotSupportedException();
            public IThemeResource<T> UpdateResource<T>(T resource, string name) => throw new NotSupportedException();
            public ICollection<IThemeTag<T>> GetTags<T>() => new List<IThemeTag<T>>();
            public IThemeTag<T> AddTag<T>(string tag, IThemeResource<T> resource) => throw new NotSupportedException();
            public void RemoveTag<T>(IThemeTag<T> tag) => throw new NotSupportedException();
            public event EventHandler ResourceModified { add { } remove { } }
            public event EventHandler TagModified { add { } remove { } }
            public ITheme Copy() => throw new NotSupportedException();
        }

        private sealed class Serializer : IThemeSerializer
        {
            public string SerializeTheme(ITheme theme) => JsonConvert.SerializeObject(theme);
            /// <summary>
            /// Always deserializes to PlainTheme, whatever was written.
            /// </summary>
            public ITheme DeserializeTheme(string serializedTheme) => JsonConvert.DeserializeObject<PlainTheme>(serializedTheme);
        }

        private sealed class Resolver : IImportConflictResolver
        {
            private readonly ThemeImportExportTests _test;
            public Resolver(ThemeImportExportTests test) => _test = test;

            /// <summary>
            /// Records the conflict text and answers with the test's current _replace value.
            /// </summary>
            public bool PromptForReplacingContent(string content, IWindowOwnerResolver windowOwnerResolver)
            {
                _test._prompts.Add(content);
                return _test._replace;
            }
        }

        /// <summary>
        /// Temp folders live under one root so the test can check they are gone.
        /// DeleteAllCreatedDirectories does nothing here, which leaves removal to DeleteDirectory
        /// calls.
        /// </summary>
        private sealed class TempFolders : ITempDirectoryStorageManager
        {
            private readonly string _root;
            public TempFolders(string root) => _root = root;
            public string CreateDirectory() => CreateDirectory(Guid.NewGuid().ToString("N"));
            public string CreateDirectory(string directoryName, bool deleteWithAll = true) => Directory.CreateDirectory(Path.Combine(_root, directoryName)).FullName;
            public void DeleteDirectory(string directoryPath) => Directory.Delete(directoryPath, true);
            public void DeleteAllCreatedDirectories(bool showRetryDialog = true) { }
            public string CreateLibraryTempDirectory(string libraryTempFolder) => CreateDirectory(libraryTempFolder);
        }

        private sealed class NoWindows : IWindowOwnerResolverProvider
        {
            /// <summary>
            /// Tests have no window owner, so both resolvers are null.
            /// </summary>
            public IWindowOwnerResolver GetThemeWindowOwnerResolver() => null;
            public IWindowOwnerResolver GetMainWindowResolver() => null;
        }

        private sealed class NoAnalytics : IImportedAnalyticsEventTracker
        {
            public void ImportedAssetStoreItem() { }
            public void ImportedCamtasiaOnlineProject() { }
            public void ImportedLibrary() { }
            public void ImportedMedia(IEnumerable<string> files) { }
            public void ImportedPackage() { }
            public void ImportedShortcut() { }
            public void ImportedTemplate() { }
            public void ImportedTheme() { }
        }
    }
}
