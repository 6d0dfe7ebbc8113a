/*
 * Runs real .libzip archives, built in a unique temp root, through LibraryUnpackService with the
 * real version checker, unzipper and file wrappers. The path provider, disk-space checker,
 * zip-slip list, temp manager and copier are CallRecorder proxies. Service sets the copier's
 * default answer every time it is called, so a test that wants a different copy must override it
 * afterwards. Dispose deletes the whole root, including the Library and temp folders the service
 * wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SharedManagedTypes.Logging;
using SharedManagedTypes.Zip;
using SystemWrapper.IO;
using SystemWrapper.IO.Compression;
using UnitTests.Recorder;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Library;
using WPFCommonFiles.Library.Exceptions;
using WPFCommonFiles.Libzip;
using WPFCommonFiles.Storage;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    /// <summary>
    /// A library imported through LibraryUnpackService: its version is read from the package with
    /// LibraryVersionDetector, an older one is refused before anything is unpacked, a current one is
    /// unpacked and its assets handed to the library copier.
    /// </summary>
    public class LibraryImportTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "libimport-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These are kept as fields so tests can read the recorded calls after the service runs and
        /// swap in their own answers.
        /// </summary>
        private readonly (ILibraryFileCopier Proxy, CallRecorder Recorder) _copier = CallRecorder.Create<ILibraryFileCopier>();
        private readonly (ITempDirectoryStorageManager Proxy, CallRecorder Recorder) _temp = CallRecorder.Create<ITempDirectoryStorageManager>();

        public void Dispose()
        {
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        private LibraryUnpackService Service()
        {
            string unzipLocation = Path.Combine(_root, "temp");
            // The proxy returns this path without creating the folder.
            _temp.Recorder.Answers[nameof(ITempDirectoryStorageManager.CreateDirectory)] = _ => unzipLocation;
            var paths = CallRecorder.Create<ILibraryPathProvider>();
            // get_FilePath is the getter's method name, which is how the recorder sees a property
            // read.
            paths.Recorder.Answers["get_FilePath"] = _ => Path.Combine(_root, "Library");
            // The category folder exists before the import, so only the asset folder under it is
            // new.
            Directory.CreateDirectory(Path.Combine(_root, "Library", "Intros"));
            // In place of a real copy, only the asset folder is created under args[1], the
            // category folder, and that is enough for the service to return it as a new asset.
            _copier.Recorder.Answers[nameof(ILibraryFileCopier.CopyAssetsToLibraryFolderAsync)] = args =>
            {
                Directory.CreateDirectory(Path.Combine((string)args[1], "Logo Reveal"));
                return Task.CompletedTask;
            };
            var space = CallRecorder.Create<IZipArchiveDiskSpaceChecker>();
            // There is always enough space, so the disk check never stops an import.
            space.Recorder.Answers[nameof(IZipArchiveDiskSpaceChecker.HasEnoughDiskSpaceToUnzipArchive)] = _ => true;
            var directory = new DirectoryWrap();
            return new LibraryUnpackService(
                new LibrarySupportedVersionChecker(new LibraryVersionDetector(new FileWrap(), new ZipFileWrap())),
                paths.Proxy,
                new LibraryUnzipper(directory, space.Proxy, new ZipFileExtractorWithProgress(directory)),
                new FileWrap(), directory, _copier.Proxy, new ErrorLogger(),
                CallRecorder.Create<ILibraryStartupZipSlipFiles>().Proxy, _temp.Proxy, files => true);
        }

        private string MakeLibrary(string manifestName, string manifest)
        {
            Directory.CreateDirectory(_root);
            // A GUID name per archive lets one test build several packages side by side.
            string zip = Path.Combine(_root, Guid.NewGuid().ToString("N") + ".libzip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // The manifest's entry name and text carry the version LibraryVersionDetector
                // reads: either an XML .libpkg with a Version attribute, or Packages.json with
                // LibraryVersion.
                using (var w = new StreamWriter(archive.CreateEntry(manifestName).Open())) { w.Write(manifest); }
                using (var w = new StreamWriter(archive.CreateEntry("Logo Reveal/asset.tscproj").Open())) { w.Write("{}"); }
            }
            return zip;
        }

        [Fact]
        public async Task ALibraryOfTheCurrentVersionIsUnpackedAndItsNewAssetsReturned()
        {
            string zip = MakeLibrary("Shared.libpkg", "<Asset_Library_Data Version=\"4.0\"/>");

            IEnumerable<string> assets = await Service().UnzipLibraryAsync("Intros", zip, new Progress<double>());

            // There is one copy call, where args[0] is the unzip folder holding the extracted
            // entry and args[1] is the category folder.
            var copy = Assert.Single(_copier.Recorder.Calls);
            Assert.True(File.Exists(Path.Combine((string)copy.Args[0], "Logo Reveal", "asset.tscproj")));
            Assert.Equal(Path.Combine(_root, "Library", "Intros"), copy.Args[1]);
            Assert.Equal(new[] { Path.Combine(_root, "Library", "Intros", "Logo Reveal") }, assets.ToArray());
            // The temp unzip folder is released once the copy is done.
            Assert.Contains(_temp.Recorder.Calls, c => c.Name == nameof(ITempDirectoryStorageManager.DeleteDirectory));
        }

        [Fact]
        public async Task ACopyCancelledAfterItBeganAnAssetFolderLeavesNoHalfCopiedFolder()
        {
            var service = Service();
            // This overrides the answer Service set: the asset folder is made, then the copy ends
            // cancelled.
            _copier.Recorder.Answers[nameof(ILibraryFileCopier.CopyAssetsToLibraryFolderAsync)] = args =>
            {
                Directory.CreateDirectory(Path.Combine((string)args[1], "Logo Reveal"));
                return Task.FromCanceled(new CancellationToken(true));
            };

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
                service.UnzipLibraryAsync("Intros", MakeLibrary("Shared.libpkg", "<Asset_Library_Data Version=\"4.0\"/>"), new Progress<double>()));

            // The folder the cancelled copy began is removed rather than left half filled.
            Assert.False(Directory.Exists(Path.Combine(_root, "Library", "Intros", "Logo Reveal")));
        }

        [Fact]
        public async Task ALibraryOfAnOlderOrUnreadableVersionIsRefusedBeforeUnpacking()
        {
            var service = Service();

            await Assert.ThrowsAsync<LibraryUnsupportedVersionException>(() =>
                service.UnzipLibraryAsync("Intros", MakeLibrary("Packages.json", "{\"LibraryVersion\":\"3.0\"}"), new Progress<double>()));
            await Assert.ThrowsAsync<LibraryUnsupportedVersionException>(() =>
                service.UnzipLibraryAsync("Intros", MakeLibrary("Packages.json", "{\"LibraryVersion\":\"four\"}"), new Progress<double>()));

            // No copy call and no temp folder show that both were refused before extraction.
            Assert.Empty(_copier.Recorder.Calls);
            Assert.False(Directory.Exists(Path.Combine(_root, "temp")));
        }
    }
}
