using System;
using System.IO;
using System.Linq;
using SystemWrapper.IO;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Templates;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    public class TemplatesTests : IDisposable
    {
        private sealed class PathProvider : ITemplatePathProvider
        {
            public string FilePath { get; set; }
        }

        private readonly string _root = Path.Combine(Path.GetTempPath(), "templates-" + Guid.NewGuid().ToString("N"));
        private readonly JsonFileAccessor<TemplateSerializationData> _infoAccessor =
            new JsonFileAccessor<TemplateSerializationData>(new FileWrap(), new DirectoryWrap(), new TemplateInfoSerializer(), new VersionValidator());
        private readonly TemplateMediator _mediator = new TemplateMediator();

        public void Dispose()
        {
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        private string SaveTemplate(string name)
        {
            var id = Guid.NewGuid();
            var folder = Path.Combine(_root, id.ToString());
            _infoAccessor.Write(new TemplateSerializationData(id, TemplateDefines.Version, name, DateTime.Now), Path.Combine(folder, TemplateDefines.TemplateInfoFile));
            var project = Path.Combine(folder, id + ".tsctemplate");
            File.WriteAllText(project, "{}");
            return project;
        }

        [Fact]
        public void TemplatesAreListedByTheirStoredNamesAndARenameKeepsNamesUnique()
        {
            var intro = SaveTemplate("Intro");
            var outro = SaveTemplate("Outro");
            Directory.CreateDirectory(Path.Combine(_root, "no-project-here"));
            var populator = new TemplatePopulator(new PathProvider { FilePath = _root }, new DirectoryWrap(), _infoAccessor, _mediator);
            var modifier = new TemplateModifier(new DirectoryWrap(), _infoAccessor, _mediator);
            populator.Populate();

            Assert.Equal(new[] { "Intro", "Outro" }, populator.AvailableTemplates.Select(t => t.TemplateDisplayName).OrderBy(n => n));

            Assert.Equal("Intro(1)", modifier.RenameTemplate(outro, "Intro"));
            Assert.Equal("Intro(1)", populator.AvailableTemplates.Single(t => t.TemplateProjectFullPath == outro).TemplateDisplayName);

            modifier.DeleteTemplate(intro);
            Assert.Equal(outro, populator.AvailableTemplates.Single().TemplateProjectFullPath);
        }

        [Fact]
        public void ADownloadedTemplateIsFoundByItsDownloadId()
        {
            var populator = new TemplatePopulator(new PathProvider { FilePath = _root }, new DirectoryWrap(), _infoAccessor, _mediator);
            var project = SaveTemplate("Downloaded");
            var downloadId = Guid.NewGuid();

            _mediator.NotifyTemplateDownloaded(project, downloadId);

            Assert.Equal(project, populator.GetTemplateNameFromDownloadId(downloadId));
            Assert.Null(populator.GetTemplateNameFromDownloadId(Guid.NewGuid()));
            Assert.Equal("Downloaded", populator.AvailableTemplates.Single().TemplateDisplayName);
        }
    }
}
