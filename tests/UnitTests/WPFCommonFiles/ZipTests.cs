/*
 * Zips a project folder with ProgressZipFile, unpacks it with ZipFileExtractorWithProgress into a
 * fresh folder, and checks the contents and the progress each side reports. It also checks that an
 * entry whose path leads above the target folder is refused, and that PartialProgressReporter
 * rejects a range running backwards. Every test works under its own GUID-named temporary folder,
 * deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SharedManagedTypes.Zip;
using SystemWrapper.IO;
using SystemWrapper.IO.Compression;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    public class ZipTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "zip-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        private sealed class Recorded : IProgress<double>
        {
            public List<double> Values { get; } = new List<double>();
            public void Report(double value) => Values.Add(value);
        }

        [Fact]
        public void AProjectFolderIsZippedAndUnzippedWithItsSubfolders()
        {
            string project = Directory.CreateDirectory(Path.Combine(_root, "My Project")).FullName;
            File.WriteAllText(Path.Combine(project, "project.tscproj"), "{\"editRate\":30}");
            Directory.CreateDirectory(Path.Combine(project, "media"));
            // 3000 zero bytes in a file whose name has a space, inside a subfolder, so both sizes
            // and nested paths are checked after the round trip.
            File.WriteAllBytes(Path.Combine(project, "media", "clip 1.mp4"), new byte[3000]);
            string zip = Path.Combine(_root, "project.zip");
            var zipProgress = new Recorded();

            new ProgressZipFile(new FileWrap(), new ZipFileWrap(), new ProgressFileStreamWrap())
                .CreateFromDirectory(new DirectoryInfoWrap(project), zip, zipProgress);

            string target = Path.Combine(_root, "out");
            var unzipProgress = new Recorded();
            using (var archive = new ZipFileWrap().Open(zip, ZipArchiveMode.Read))
            {
                // The partial reporter maps the extractor's progress onto 0 to 100 of the recorded
                // sink.
                new ZipFileExtractorWithProgress(new DirectoryWrap())
                    .ExtractToDirectory(archive, target, new PartialProgressReporter(unzipProgress, 0, 100));
            }

            Assert.Equal("{\"editRate\":30}", File.ReadAllText(Path.Combine(target, "project.tscproj")));
            Assert.Equal(3000, new FileInfo(Path.Combine(target, "media", "clip 1.mp4")).Length);
            // Two files over a 0 to 100 range: 50 after the first, 100 after the second.
            Assert.Equal(new[] { 50.0, 100.0 }, unzipProgress.Values);
            // The bytes read from each file are reported as they are copied, up to the whole.
            Assert.Equal(1.0, zipProgress.Values.DefaultIfEmpty().Max(), 6);
        }

        [Fact]
        public void AnEntryLeadingOutOfTheTargetFolderIsRefused()
        {
            Directory.CreateDirectory(_root);
            string zip = Path.Combine(_root, "evil.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // Resolved against "out", "../outside.txt" lands in _root itself, which is the
                // file checked for afterwards.
                archive.CreateEntry("../outside.txt");
            }

            using (var read = new ZipFileWrap().Open(zip, ZipArchiveMode.Read))
            {
                // Extraction must throw IOException rather than write the entry.
                Assert.Throws<IOException>(() => new ZipFileExtractorWithProgress(new DirectoryWrap())
                    .ExtractToDirectory(read, Path.Combine(_root, "out"), new PartialProgressReporter(new Recorded(), 0, 100)));
            }
            // Shows nothing was written outside the target, either before or while refusing.
            Assert.False(File.Exists(Path.Combine(_root, "outside.txt")));
        }

        [Fact]
        public void AProgressRangeMustRunForwards()
        {
            // A start of 80 and an end of 20 run backwards and are refused at construction.
            Assert.Throws<ArgumentException>(() => new PartialProgressReporter(new Recorded(), 80, 20));
            var reporter = new PartialProgressReporter(new Recorded(), 0, 100);
            // Even with a valid range, a direct report of 1 is expected to be refused with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => reporter.Report(1));
        }
    }
}
