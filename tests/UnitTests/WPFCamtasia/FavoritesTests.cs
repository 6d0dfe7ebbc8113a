using System.IO;
using System.Linq;
using Editor;
using SystemWrapper.IO;
using WPFCamtasia.Favorites;
using WPFCamtasia.Initialization;
using WPFCommonFiles.Favorites;
using WPFCommonFiles.FileAccessor;
using Xunit;
using FavoritesModifierException = WPFCamtasia.Favorites.FavoritesModifierException;

namespace UnitTests.WPFCamtasia
{
    public class FavoritesTests
    {
        private readonly IFavoritesPathProvider _pathProvider =
            EditorComposition.CreateContainer(new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).Gates).Resolve<IFavoritesPathProvider>();

        private FavoritesRepository Repository() =>
            new FavoritesRepository(new FileWrap(), new JsonFileAccessor<IFavoritesData>(new FileWrap(), new DirectoryWrap(), new FavoritesSerializer(), new VersionValidator()), _pathProvider);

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
            var reloaded = Repository();
            reloaded.Load();
            var category = Assert.Single(reloaded.FavoritesData.Favorites);
            Assert.Equal(FavoritesCategoryName.Transition, category.Category);
            Assert.Equal("Fade", Assert.Single(category.Items).Id);
            Assert.Throws<FavoritesModifierException>(() => modifier.Add(FavoritesCategoryName.Transition, "Fade"));
        }

        [Fact]
        public void AFileThatIsNoFavoritesListIsRefused()
        {
            Assert.Throws<FavoritesSerializationException>(() => Loaded("{\"Version\":\"1.0.0\"}"));
            Assert.Throws<VersionException>(() => Loaded("{\"Version\":\"2.0.0\",\"Favorites\":[]}"));

            var twice = "{\"Category\":\"Transition\",\"Items\":[]}";
            Assert.Empty(Loaded("{\"Version\":\"1.0.0\",\"Favorites\":[" + twice + "," + twice + "]}").FavoritesData.Favorites);
        }
    }
}
