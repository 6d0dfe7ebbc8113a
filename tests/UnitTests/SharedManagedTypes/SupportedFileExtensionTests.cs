/*
 * Checks which extensions the checker accepts, how its lists change when extensions are added or
 * removed by category label, and the open-dialog filter the builder makes. Each filter entry is a
 * label with its comma-joined list in parentheses, then the same list joined by semicolons, as
 * "Label (*.a,*.b)|*.a;*.b".
 */
using System.Linq;
using SharedManagedTypes.SupportedFileExtensions;
using WPFElementsRes.Properties;
using Xunit;
using Categories = SharedManagedTypes.SupportedFileExtensions.SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories;

namespace UnitTests.SharedManagedTypes
{
    public class SupportedFileExtensionTests
    {
        [Fact]
        public void ExtensionsAreMatchedWithTheirDotIgnoringCase()
        {
            var checker = new SupportedFileExtensionChecker();

            // A leading dot is required and case is ignored.
            Assert.True(checker.IsExtensionSupported(".MP4"));
            Assert.True(checker.IsImageExtensionSupported(".Png"));
            Assert.False(checker.IsAudioExtensionSupported(".png"));
            Assert.False(checker.IsExtensionSupported("mp4"));
            Assert.False(checker.IsExtensionSupported(".xyz"));
            // A null extension is rejected without throwing.
            Assert.False(checker.IsExtensionSupported(null));
            // A full path is accepted; only its extension is checked.
            Assert.True(checker.IsSupportedRecordingExtension(@"C:\Videos\take.TREC"));
        }

        [Fact]
        public void PresentationsAreImportableButNotForTheTimeline()
        {
            var checker = new SupportedFileExtensionChecker();

            Assert.True(checker.IsExtensionSupported(".pptx"));
            Assert.False(checker.IsExtensionSupportedOnTimeline(".pptx"));
            Assert.True(checker.IsExtensionSupportedOnTimeline(".wav"));
        }

        [Fact]
        public void AddedAndRemovedExtensionsChangeWhatIsSupported()
        {
            var checker = new SupportedFileExtensionChecker();

            // *.png is already listed, and "Captions" is a label that does not exist yet, so a new
            // category is made.
            checker.AddFileExtensionToCollections(Resources.IDS_Import_Image_Files, "*.png", "*.webp");
            checker.AddFileExtensionToCollections("Captions", "*.srt", "*.vtt");
            checker.RemoveFileExtensionFromCollections(Resources.IDS_Import_Audio_Files, "*.mp3");

            Assert.True(checker.IsImageExtensionSupported(".webp"));
            // Exactly one *.png entry is allowed, so adding it again must not make a duplicate.
            Assert.Single(checker.GetSupportedImageExtensions(), "*.png");
            // A category's extensions are stored as one comma-joined string.
            Assert.Equal("*.srt,*.vtt", checker.SupportedFileTypesByCategory["Captions"]);
            Assert.False(checker.IsAudioExtensionSupported(".mp3"));
            Assert.True(checker.IsAudioExtensionSupported(".m4a"));
        }

        [Fact]
        public void AnAddedExtensionThatIsThePrefixOfAListedOneIsSupported()
        {
            var checker = new SupportedFileExtensionChecker();

            // The video list already holds *.m2ts.
            checker.AddFileExtensionToCollections(Resources.IDS_Import_Video_Files, "*.m2t");

            // *.m2t also appears as text inside *.m2ts, so this requires it to be added as an
            // entry of its own.
            Assert.True(checker.IsVideoExtensionSupported(".m2t"));
        }

        [Fact]
        public void FilterListsAllChosenMediaFirstThenEachCategoryWithoutTheExceptions()
        {
            var builder = new SupportedFileExtensionFilterBuilder(new SupportedFileExtensionChecker());
            const string images = "*.bmp,*.gif,*.jpg,*.jpeg,*.png,*.tif,*.tiff,*.snagx,*.svg";
            const string audio = "*.wav,*.mp3,*.wma,*.m4a";

            // *.pdf is in neither chosen list, so the exception removes nothing here.
            string filter = builder.BuildFileExtensionFilter(Categories.Audio | Categories.Images, new[] { "*.pdf" });

            // The combined entry comes first, then each category, with images before audio.
            Assert.Equal(
                $"{Resources.IDS_Import_All_Media_Files} ({images},{audio})|{images.Replace(',', ';')};{audio.Replace(',', ';')}" +
                $"|{Resources.IDS_Import_Image_Files} ({images})|{images.Replace(',', ';')}" +
                $"|{Resources.IDS_Import_Audio_Files} ({audio})|{audio.Replace(',', ';')}",
                filter);
        }

        [Fact]
        public void OneCategoryGetsNoCombinedEntryAndAnEmptiedCategoryIsLeftOut()
        {
            var checker = new SupportedFileExtensionChecker();
            var builder = new SupportedFileExtensionFilterBuilder(checker);

            // With a single category, no combined entry is made.
            Assert.Equal($"{Resources.IDS_Import_Audio_Files} (*.wav,*.mp3,*.wma,*.m4a)|*.wav;*.mp3;*.wma;*.m4a",
                         builder.BuildAudioFilterExtensions(Enumerable.Empty<string>()));

            // Removing both presentation extensions leaves that category empty.
            checker.RemoveFileExtensionFromCollections(Resources.IDS_Import_Presentation_Files, "*.ppt", "*.pptx");

            // An empty category gives an empty string, and its label is left out of the full
            // filter.
            Assert.Equal(string.Empty, builder.BuildPresentationFilterExtensions(Enumerable.Empty<string>()));
            Assert.DoesNotContain(Resources.IDS_Import_Presentation_Files,
                                  builder.BuildFileExtensionFilter(Enumerable.Empty<string>()));
        }
    }
}
