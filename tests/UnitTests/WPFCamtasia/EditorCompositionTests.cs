using System.IO;
using System.IO.Compression;
using Editor;
using WPFCamtasia.Canvas;
using WPFCamtasia.Initialization;
using WPFCommonFiles.Zip;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class EditorCompositionTests
    {
        private static EditorEngine Engine() => new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

        [Fact]
        public void CanvasMediatorRelaysBetweenCallersResolvedApart()
        {
            var container = EditorComposition.CreateContainer(Engine().Gates);
            var detachRequests = 0;
            container.Resolve<CanvasMediator>().DetachCanvasRequested += (s, e) => detachRequests++;

            container.Resolve<ICanvasMediator>().RequestDetachCanvas();

            Assert.Equal(1, detachRequests);
        }

        [Fact]
        public void OnlyTheArchiveWithAnEntryOutsideItsFolderIsFlaggedAndRefused()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string Archive(string name, string entry)
            {
                var path = Path.Combine(folder, name);
                using var archive = ZipFile.Open(path, ZipArchiveMode.Create);
                archive.CreateEntry("Library/asset.png");
                archive.CreateEntry(entry);
                return path;
            }
            var safe = Archive("Safe.libzip", "Library/sub/../other.png");
            var unsafeArchive = Archive("Unsafe.libzip", "Library/../../outside.txt");
            var checker = EditorComposition.CreateContainer(new EditorEngine(folder).Gates).Resolve<IZipSlipChecker>();

            Assert.Equal(new[] { unsafeArchive }, checker.ZipFilesContainingZipSlip(new[] { safe, unsafeArchive }));
            Assert.True(checker.ValidateZipSlipVulnerability(safe));
            Assert.False(checker.ValidateZipSlipVulnerability(safe, unsafeArchive));
        }
    }
}
