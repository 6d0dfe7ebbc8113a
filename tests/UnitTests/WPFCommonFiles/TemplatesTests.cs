/*
 * Builds the editor's composition over a fresh engine in a random temporary folder. It writes two
 * saved templates, each an info file plus a project file, into the templates folder, and adds a
 * folder holding neither. It then checks that a template package export lists exactly those two
 * templates by their stored names.
 */
using System;
using System.IO;
using System.Linq;
using Editor;
using UnitTests.Recorder;
using WPFCamtasia.Project;
using WPFCamtasia.Initialization;
using WPFCamtasia.Packaging;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Templates;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    /// <summary>
    /// The templates saved in the editor's templates folder (listed when the populator is made), as a
    /// package export offers them.
    /// </summary>
    public class TemplatesTests
    {
        [Fact]
        public void SavedTemplatesAreOfferedForAPackageByTheirStoredNames()
        {
            var container = EditorComposition.CreateContainer(new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).Gates);
            var templates = container.Resolve<ITemplatePathProvider>().FilePath;
            foreach (var name in new[] { "Outro", "Intro" })
            {
                // Each template lives in a folder named by its Guid. The names "Outro" and "Intro"
                // are stored only in the info file written through the container's file accessor.
                var id = Guid.NewGuid();
                var folder = Path.Combine(templates, id.ToString());
                container.Resolve<IFileAccessor<TemplateSerializationData>>().Write(new TemplateSerializationData(id, TemplateDefines.Version, name, DateTime.Now), Path.Combine(folder, TemplateDefines.TemplateInfoFile));
                File.WriteAllText(Path.Combine(folder, id + ".tsctemplate"), "{}");
            }
            // This folder has no info file and no project file, and the exact two-title assertion
            // shows that it is not offered.
            Directory.CreateDirectory(Path.Combine(templates, "no-project-here"));

            // The zipper (which takes the editor interop) is not reached by the listing.
            var content = new TemplatePackageExportContent(container.Resolve<ITemplatePopulator>(), CallRecorder.Create<IProjectZipper>().Proxy, container.Resolve<SystemInterface.IO.IDirectory>());
            content.GeneratePackageContentData();

            Assert.True(content.IsEnabled);
            // Titles are sorted before comparing, so the order of the listing does not matter;
            // they were written as "Outro" then "Intro".
            Assert.Equal(new[] { "Intro", "Outro" }, content.AvailablePackageContentViewModel.AvailableContent.Select(c => c.Title).OrderBy(n => n));
        }
    }
}
