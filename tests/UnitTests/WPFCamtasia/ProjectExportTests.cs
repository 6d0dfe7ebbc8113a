using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Editor;
using SystemWrapper.IO;
using WPFCamtasia;
using WPFCamtasia.Initialization;
using WPFCamtasia.Project;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class ProjectExportTests
    {
        // The engine's part of the save: it writes the project file with the path the zipper's
        // copy function returns for the project's one source file.
        private class EngineSave : ISourcePathModifiedProjectSaver
        {
            public string SourceFile;

            public void Save(bool isSave, string fileName, string projectFileFolder, HandleProjectCorruptedOnSaveFunction handleProjectCorrupted, Func<string, string, string> modifySourceFilePath)
            {
                File.WriteAllText(fileName, modifySourceFilePath(SourceFile, Path.Combine(projectFileFolder, Path.GetFileName(SourceFile))));
            }
        }

        [Fact]
        public void AZippedProjectHoldsTheProjectNamedForTheArchiveAndItsMediaAtARelativePath()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var container = EditorComposition.CreateContainer(new EditorEngine(dataFolder).Gates);
            var media = Path.Combine(dataFolder, "take.mp4");
            File.WriteAllText(media, "frames");
            container.RegisterInstance<ISourcePathModifiedProjectSaver>(new EngineSave { SourceFile = media });
            container.RegisterInstance<HandleProjectCorruptedOnSaveFunction>(() => false);
            var exportFolder = Directory.CreateDirectory(Path.Combine(dataFolder, "export"));
            var zip = Path.Combine(dataFolder, "Demo.zip");

            container.Resolve<IProjectZipper>().ExportProjectAsync(new DirectoryInfoWrap(exportFolder.FullName), zip, true, new Progress<double>()).Wait();

            using var archive = ZipFile.OpenRead(zip);
            Assert.Equal(new[] { "Demo.tscproj", "take.mp4" }, archive.Entries.Select(e => e.FullName).OrderBy(n => n));
            using var project = new StreamReader(archive.GetEntry("Demo.tscproj").Open());
            Assert.Equal("take.mp4", project.ReadToEnd());
        }
    }
}
