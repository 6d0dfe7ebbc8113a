/*
 * Exercises favorites storage end to end on disk: a FavoritesRepository assembled from real file
 * wrappers, the JSON accessor, the serializer and the version validator, around the path provider
 * that the composition resolves. Changes go through FavoritesModifier and are checked by loading a
 * fresh repository from the same file, so each test proves what actually reached disk rather than
 * what sits in memory. Other tests write raw JSON to that path and load it, covering malformed,
 * wrong-version and duplicated content, and an import that fails partway.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Editor;
using SystemWrapper.IO;
using UnitTests.Timeline;
using WPFCamtasia.Favorites;
using WPFCamtasia.Initialization;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.WindowWrappers;
using Xunit;
using FavoritesModifierException = WPFCamtasia.Favorites.FavoritesModifierException;

namespace UnitTests.WPFCamtasia
{
    public class FavoritesTests
    {
        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets its own random data
        /// folder and favorites file.
        /// </summary>
        private readonly IFavoritesPathProvider _pathProvider =
            EditorComposition.CreateContainer(new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).Gates).Resolve<IFavoritesPathProvider>();

        /// <summary>
        /// A new repository each call holds nothing in memory, so what it loads can only have come
        /// from the file.
        /// </summary>
        private FavoritesRepository Repository() =>
            new FavoritesRepository(new FileWrap(), new JsonFileAccessor<IFavoritesData>(new FileWrap(), new DirectoryWrap(), new FavoritesSerializer(), new VersionValidator()), _pathProvider);

        /// <summary>
        /// Writes the given text as the favorites file and loads it; any load exception reaches the
        /// caller unchanged.
        /// </summary>
        private FavoritesRepository Loaded(string fileContent)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_pathProvider.FilePath));
            File.WriteAllText(_pathProvider.FilePath, fileContent);
            var repository = Repository();
            repository.Load();
            return repository;
        }

        [Fact]
        public void AFavoriteIsSavedAndReadBackAtTheNextStart()
        {
            var modifier = new FavoritesModifier(Repository());
            FavoritesDataChangedEventArgs changed = null;
            modifier.FavoritesDataChanged += (_, e) => changed = e;

            modifier.Add(FavoritesCategoryName.Transition, "Fade");

            Assert.Equal(FavoritesDataChangedAction.Added, changed.Action);
            // Reloading through a separate repository shows the addition was written to disk.
            var reloaded = Repository();
            reloaded.Load();
            var category = Assert.Single(reloaded.FavoritesData.Favorites);
            Assert.Equal(FavoritesCategoryName.Transition, category.Category);
            Assert.Equal("Fade", Assert.Single(category.Items).Id);
            // Adding the same item to the same category a second time throws.
            Assert.Throws<FavoritesModifierException>(() => modifier.Add(FavoritesCategoryName.Transition, "Fade"));
        }

        [Fact]
        public async Task AReplacingImportWhoseFileCannotBeCopiedKeepsTheOldFavorites()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_pathProvider.FilePath));
            File.WriteAllText(_pathProvider.FilePath, "mine");
            var (replace, answers) = Recorder<IImportConflictResolver>.Create();
            // The resolver agrees to replace, so only the failing copy can be what keeps the old
            // file.
            answers.Answer(nameof(IImportConflictResolver.PromptForReplacingContent), _ => true);
            var importer = new FavoritesImporter(new FileWrap(), new DirectoryWrap(), _pathProvider, Recorder<IWindowOwnerResolverProvider>.Create().Proxy, Repository());

            // The source is a random path that does not exist, so the copy throws
            // FileNotFoundException.
            await Assert.ThrowsAsync<FileNotFoundException>(() =>
                importer.ImportAsync(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), replace, new Progress<double>()));

            Assert.Equal("mine", File.ReadAllText(_pathProvider.FilePath));
        }

        [Fact]
        public void AFileThatIsNoFavoritesListIsRefused()
        {
            // A file with a version but no Favorites list fails serialization.
            Assert.Throws<FavoritesSerializationException>(() => Loaded("{\"Version\":\"1.0.0\"}"));
            // Version "2.0.0" is refused by the version validator.
            Assert.Throws<VersionException>(() => Loaded("{\"Version\":\"2.0.0\",\"Favorites\":[]}"));

            var twice = "{\"Category\":\"Transition\",\"Items\":[]}";
            // A list naming the same category twice loads as empty, not as one merged category.
            Assert.Empty(Loaded("{\"Version\":\"1.0.0\",\"Favorites\":[" + twice + "," + twice + "]}").FavoritesData.Favorites);
        }
    }
}
