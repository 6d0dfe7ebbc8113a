/*
 * Builds a small tree in a temp folder unique to each test instance, with src holding a.txt (5
 * bytes) and sub/b.txt (3 bytes), then checks copying, size and content tests against it.
 */
using System;
using System.IO;
using SharedManagedTypes.IOHelpers;
using SystemWrapper.IO;
using Xunit;

namespace UnitTests.SharedManagedTypes
{
    public sealed class DirectoryHelpersTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "smt-" + Guid.NewGuid().ToString("N"));

        public DirectoryHelpersTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "src", "sub"));
            File.WriteAllText(Path.Combine(_root, "src", "a.txt"), "12345");
            File.WriteAllText(Path.Combine(_root, "src", "sub", "b.txt"), "123");
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void CopyDirectoryMirrorsTheTreeOnlyWhenAskedForSubfolders()
        {
            var copier = new DirectoryCopier(new DirectoryWrap(), new FileWrap());

            // With false, only the top-level files are copied and the subfolder is skipped.
            copier.CopyDirectory(Path.Combine(_root, "src"), Path.Combine(_root, "flat"), false);
            copier.CopyDirectory(Path.Combine(_root, "src"), Path.Combine(_root, "deep"), true);

            Assert.True(File.Exists(Path.Combine(_root, "flat", "a.txt")));
            Assert.False(Directory.Exists(Path.Combine(_root, "flat", "sub")));
            Assert.Equal("123", File.ReadAllText(Path.Combine(_root, "deep", "sub", "b.txt")));
        }

        [Fact]
        public void DirectorySizeAddsUpNestedFilesAndMissingFoldersHoldNothing()
        {
            var directory = new DirectoryWrap();

            // The ASCII text takes one byte per character, so the nested sizes add up to 5 + 3 =
            // 8.
            Assert.Equal(8, new DirectoryInfoWrap(Path.Combine(_root, "src")).GetDirectorySize());
            // A missing folder counts as 0 rather than throwing.
            Assert.Equal(0, new DirectoryInfoWrap(Path.Combine(_root, "none")).GetDirectorySize());
            Assert.True(directory.ContainsFiles(Path.Combine(_root, "src")));
            Assert.False(directory.ContainsFiles(Path.Combine(_root, "none")));
            // The root holds only the src folder and no files of its own, so it has no files but
            // does have entries.
            Assert.False(directory.ContainsFiles(_root));
            Assert.True(directory.ContainsDirectoriesOrFiles(_root));
        }
    }
}
