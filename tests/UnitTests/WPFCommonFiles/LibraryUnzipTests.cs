/*
 * Builds a small two-entry archive in a per-test temporary folder and unpacks it through
 * LibraryUnzipper, checking the extracted files, the progress it reports and its refusal when the
 * disk-space check fails. MakeLibrary must run before each unzip, and Dispose removes the whole
 * folder and everything unpacked into it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using SharedManagedTypes.Zip;
using SystemWrapper.IO;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Libzip;
using WPFCommonFiles.Libzip.Exceptions;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    public class LibraryUnzipTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance; xUnit builds a new instance for every test, so two tests
        /// never share a folder.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "libzip-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root))
            {
                // Recursive, so the archive and everything unpacked from it go in one call.
                Directory.Delete(_root, true);
            }
        }

        private sealed class Space : IZipArchiveDiskSpaceChecker
        {
            public bool Enough { get; set; }
            /// <summary>
            /// Answers every check with Enough, whatever paths are passed in.
            /// </summary>
            public bool HasEnoughDiskSpaceToUnzipArchive(string zipArchiveFileName, string destinationPath) => Enough;
        }

        private sealed class Recorded : IProgress<double>
        {
            public List<double> Values { get; } = new List<double>();
            public void Report(double value) => Values.Add(value);
        }

        private string MakeLibrary()
        {
            Directory.CreateDirectory(_root);
            string zip = Path.Combine(_root, "My Library.libzip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // Two entries, one of them in a subfolder, so extraction must create nested
                // folders; the progress expectations below rest on this count of two.
                using (var w = new StreamWriter(archive.CreateEntry("library.json").Open())) { w.Write("{\"version\":\"3.0\"}"); }
                using (var w = new StreamWriter(archive.CreateEntry("assets/intro.tscproj").Open())) { w.Write("{}"); }
            }
            return zip;
        }

        [Fact]
        public async Task ALibraryIsUnpackedIntoANewFolderWithItsShareOfProgress()
        {
            string zip = MakeLibrary();
            // Neither "unpacked" nor "My Library" exists yet, so the unzipper has to create both
            // levels.
            string target = Path.Combine(_root, "unpacked", "My Library");
            var progress = new Recorded();

            await new LibraryUnzipper(new DirectoryWrap(), new Space { Enough = true }, new ZipFileExtractorWithProgress(new DirectoryWrap()))
                .UnzipLibraryToLocationAsync(target, zip, progress, 0.5);

            Assert.Equal("{\"version\":\"3.0\"}", File.ReadAllText(Path.Combine(target, "library.json")));
            Assert.True(File.Exists(Path.Combine(target, "assets", "intro.tscproj")));
            // A share of 0.5 spread over two entries gives 0.25 per finished entry: 0.25 after the
            // first, 0.5 after the second.
            Assert.Equal(new[] { 0.25, 0.5 }, progress.Values);
        }

        [Fact]
        public async Task ALibraryIsRefusedWhenTheDiskLacksSpace()
        {
            string zip = MakeLibrary();
            string target = Path.Combine(_root, "unpacked");

            await Assert.ThrowsAsync<LibzipUnpackException>(() =>
                new LibraryUnzipper(new DirectoryWrap(), new Space { Enough = false }, new ZipFileExtractorWithProgress(new DirectoryWrap()))
                    .UnzipLibraryToLocationAsync(target, zip, new Recorded(), 1d));

            // GetFileSystemEntries throws on a missing folder, so the test expects the target to
            // exist yet hold nothing once the space check has refused.
            Assert.Empty(Directory.GetFileSystemEntries(target));
        }
    }
}
