/*
 * Checks how ILibraryVersionDetector reads a version from a library archive: Packages.json is
 * tried first, and an older archive is read from the Version attribute of its package XML. Every
 * archive is a real zip holding one entry, written under a folder shared by the class. A missing
 * file, a version string that cannot be parsed, or an archive with no version gives 0.0 rather
 * than an exception.
 */
using System;
using System.IO;
using System.IO.Compression;
using Editor;
using WPFCamtasia.Initialization;
using WPFCamtasia.Library;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class LibraryTests
    {
        /// <summary>
        /// Static, so every library archive made by these tests lands in the same random folder.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        private static ILibraryVersionDetector Detector() =>
            EditorComposition.CreateContainer(new EditorEngine(Folder).Gates).Resolve<ILibraryVersionDetector>();

        /// <summary>
        /// Writes one zip holding a single entry with the given name and text; the random file name
        /// keeps archives from overwriting each other.
        /// </summary>
        private static string Library(string entryName, string content)
        {
            Directory.CreateDirectory(Folder);
            var path = Path.Combine(Folder, Path.GetRandomFileName() + ".libzip");
            using (var archive = ZipFile.Open(path, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry(entryName).Open()))
            {
                writer.Write(content);
            }
            return path;
        }

        [Fact]
        public void LibraryVersionIsReadFromItsPackageList()
        {
            Assert.Equal(new Version(3, 1), Detector().GetLibraryVersion(Library("Packages.json", "{\"LibraryVersion\":\"3.1\"}")));
        }

        [Fact]
        public void OlderLibrariesGiveTheirVersionInTheirPackageXml()
        {
            var library = Library("Assets/Old.libpkg", "<Asset_Library_Data Version=\"2.0\"></Asset_Library_Data>");

            Assert.Equal(new Version(2, 0), Detector().GetLibraryVersion(library));
        }

        [Fact]
        public void MissingOrUnversionedLibrariesAreUnknown()
        {
            var unknown = new Version(0, 0);
            // A path with no file behind it gives 0.0 instead of throwing.
            Assert.Equal(unknown, Detector().GetLibraryVersion(Path.Combine(Folder, "missing.libzip")));
            // "3" has only one component, which Version cannot parse, so the result is 0.0.
            Assert.Equal(unknown, Detector().GetLibraryVersion(Library("Packages.json", "{\"LibraryVersion\":\"3\"}")));
            // An entry that is neither a package list nor a package file gives no version.
            Assert.Equal(unknown, Detector().GetLibraryVersion(Library("Assets/readme.txt", "no version")));
        }
    }
}
