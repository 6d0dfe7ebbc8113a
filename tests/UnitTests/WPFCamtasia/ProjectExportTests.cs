/*
 * Covers project zip export and the unpacking of zipped projects and templates. Export uses a
 * saver that writes the project file with whatever path the zipper's copy function hands back, so
 * the archive shows how the media path was rewritten. Unpacking builds real archives whose entries
 * contain their own names, so each extracted file can be traced to its entry. The template test
 * writes the template info file through the container's own accessor, zips the folder, and unpacks
 * it three times to cover first install, a declined replace and an accepted replace.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Editor;
using SystemWrapper.IO;
using WPFCamtasia;
using WPFCamtasia.Initialization;
using WPFCamtasia.Project;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Templates;
using WPFCommonFiles.WindowWrappers;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class ProjectExportTests
    {
        // The engine's part of the save: it writes the project file with the path the zipper's
        // copy function returns for the project's one source file.
        private class EngineSave : ISourcePathModifiedProjectSaver
        {
            /// <summary>
            /// The single media file the saver asks the zipper to copy.
            /// </summary>
            public string SourceFile;

            public void Save(bool isSave, string fileName, string projectFileFolder, HandleProjectCorruptedOnSaveFunction handleProjectCorrupted, Func<string, string, string> modifySourceFilePath)
            {
                // The project file's whole text is the path the zipper returns for the media, so
                // the archive can be checked for a relative path.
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
            // Replaces the engine's saver so the export runs without the editor engine.
            container.RegisterInstance<ISourcePathModifiedProjectSaver>(new EngineSave { SourceFile = media });
            container.RegisterInstance<HandleProjectCorruptedOnSaveFunction>(() => false);
            var exportFolder = Directory.CreateDirectory(Path.Combine(dataFolder, "export"));
            var zip = Path.Combine(dataFolder, "Demo.zip");

            // Blocks on the export of the project into "Demo.zip".
            container.Resolve<IProjectZipper>().ExportProjectAsync(new DirectoryInfoWrap(exportFolder.FullName), zip, true, new Progress<double>()).Wait();

            using var archive = ZipFile.OpenRead(zip);
            // The project inside is named for the archive, "Demo.zip" giving "Demo.tscproj",
            // beside its media.
            Assert.Equal(new[] { "Demo.tscproj", "take.mp4" }, archive.Entries.Select(e => e.FullName).OrderBy(n => n));
            using var project = new StreamReader(archive.GetEntry("Demo.tscproj").Open());
            // The project refers to its media by the bare file name.
            Assert.Equal("take.mp4", project.ReadToEnd());
        }

        // The main window that would own a replace prompt is WPF's; the unzipper only hands it on.
        private class NoWindowOwners : IWindowOwnerResolverProvider
        {
            public IWindowOwnerResolver GetThemeWindowOwnerResolver() => null;

            public IWindowOwnerResolver GetMainWindowResolver() => null;
        }

        [Fact]
        public void AZippedProjectIsUnpackedIntoAFolderNamedForItWithItsMediaAndSessionsAndAnArchiveWithoutOneIsRefused()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var container = EditorComposition.CreateContainer(new EditorEngine(dataFolder).Gates);
            container.RegisterInstance<IWindowOwnerResolverProvider>(new NoWindowOwners());
            var unzipper = container.Resolve<IProjectUnzipper>();
            // Each entry's text is its own name, so every extracted file shows which entry it came
            // from.
            string Archive(string name, params string[] entries)
            {
                var path = Path.Combine(dataFolder, name);
                using var archive = ZipFile.Open(path, ZipArchiveMode.Create);
                foreach (var entry in entries)
                {
                    using var writer = new StreamWriter(archive.CreateEntry(entry).Open());
                    writer.Write(entry);
                }
                return path;
            }
            var projects = Directory.CreateDirectory(Path.Combine(dataFolder, "Projects")).FullName;

            // The archive keeps everything under a top folder "Demo"; the result is the path of
            // the unpacked project file.
            var project = unzipper.UnpackProjectAsync(Archive("Demo.zip", "Demo/Demo.tscproj", "Demo/take.mp4", "Demo/sessions/a/b.trec"), projects, new Progress<double>()).Result;

            // The project gets a folder named for it, with the project file's extension.
            var folder = Path.Combine(projects, "Demo.tscproj");
            Assert.Equal(Path.Combine(folder, "Demo.tscproj"), project);
            // The top folder is stripped: "Demo/take.mp4" lands directly in the project folder.
            Assert.Equal("Demo/take.mp4", File.ReadAllText(Path.Combine(folder, "take.mp4")));
            // Nested session folders keep their structure.
            Assert.Equal("Demo/sessions/a/b.trec", File.ReadAllText(Path.Combine(folder, "sessions", "a", "b.trec")));

            // An archive with no project file is refused; Wait wraps the exception in an
            // AggregateException.
            var refused = Assert.Throws<AggregateException>(() => unzipper.UnpackProjectAsync(Archive("Notes.zip", "notes.txt"), projects, new Progress<double>()).Wait());
            Assert.IsType<InvalidZippedProjectException>(refused.InnerException);
        }

        [Fact]
        public void AnArchiveWithAnExtensionlessFileBesideTheProjectFolderUnpacksTheProjectNotThatFile()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var container = EditorComposition.CreateContainer(new EditorEngine(dataFolder).Gates);
            container.RegisterInstance<IWindowOwnerResolverProvider>(new NoWindowOwners());
            var projects = Directory.CreateDirectory(Path.Combine(dataFolder, "Projects")).FullName;
            var zip = Path.Combine(dataFolder, "Demo.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // A licence file at the top, as shared projects often carry.
                foreach (var entry in new[] { "LICENSE", "Demo/Demo.tscproj" })
                {
                    using var writer = new StreamWriter(archive.CreateEntry(entry).Open());
                    writer.Write(entry);
                }
            }

            // "LICENSE" has no extension and sits beside the Demo folder; it must not be taken for
            // the project.
            var project = container.Resolve<IProjectUnzipper>().UnpackProjectAsync(zip, projects, new Progress<double>()).Result;

            // The project is still found inside "Demo" and unpacked into its own named folder.
            Assert.Equal(Path.Combine(projects, "Demo.tscproj", "Demo.tscproj"), project);
            // The file's text is its entry name, proving it came from "Demo/Demo.tscproj".
            Assert.Equal("Demo/Demo.tscproj", File.ReadAllText(project));
        }

        /// <summary>
        /// Counts prompts and returns Replace, which defaults to false.
        /// </summary>
        private class ReplaceAnswer : IImportConflictResolver
        {
            public bool Replace;
            public int Prompts;

            public bool PromptForReplacingContent(string content, IWindowOwnerResolver windowOwnerResolver)
            {
                Prompts++;
                return Replace;
            }
        }

        [Fact]
        public void ATemplateIsUnpackedUnderItsIdAndNamedForItsArchiveAndTheSameIdIsReplacedOnlyWhenTheUserAgrees()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var container = EditorComposition.CreateContainer(new EditorEngine(dataFolder).Gates);
            container.RegisterInstance<IWindowOwnerResolverProvider>(new NoWindowOwners());
            var unzipper = container.Resolve<IProjectUnzipper>();
            var templates = container.Resolve<ITemplatePathProvider>().FilePath;
            var id = Guid.NewGuid();
            var source = Directory.CreateDirectory(Path.Combine(dataFolder, "source")).FullName;
            File.WriteAllText(Path.Combine(source, "Intro.tsctemplate"), "template");
            // The info file carries the template's id and the name "Old name".
            container.Resolve<IFileAccessor<TemplateSerializationData>>().Write(new TemplateSerializationData(id, TemplateDefines.Version, "Old name", DateTime.Now), Path.Combine(source, TemplateDefines.TemplateInfoFile));
            var archive = Path.Combine(dataFolder, "Company Intro.camtemplate");
            // CreateFromDirectory puts the template and its info file at the root of the archive.
            ZipFile.CreateFromDirectory(source, archive);
            // Unpacks the same archive into the template root with the given answer and blocks for
            // the path it returns.
            string Unpack(ReplaceAnswer answer) => unzipper.UnpackTemplateAsync(archive, templates, answer, new Progress<double>()).Result;

            var template = Unpack(new ReplaceAnswer());

            // The template goes into a folder named for its id.
            Assert.Equal(Path.Combine(templates, id.ToString(), "Intro.tsctemplate"), template);
            // The name is taken from the archive, "Company Intro", not from the "Old name" in the
            // info file.
            Assert.Equal("Company Intro", container.Resolve<ITemplateModifier>().GetTemplateInfo(Path.GetDirectoryName(template)).Name);

            File.WriteAllText(template, "edited");
            var declined = new ReplaceAnswer();
            // Declining returns an empty string after one prompt and keeps the edited file.
            Assert.Equal(string.Empty, Unpack(declined));
            Assert.Equal(1, declined.Prompts);
            Assert.Equal("edited", File.ReadAllText(template));

            // Agreeing returns the same path and restores the archived content.
            Assert.Equal(template, Unpack(new ReplaceAnswer { Replace = true }));
            Assert.Equal("template", File.ReadAllText(template));
        }
    }
}
