using System;
using System.IO;
using Editor;
using WPFCamtasia.Initialization;
using WPFCamtasia.Presets;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.WindowWrappers;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class PackagingTests
    {
        private class ConflictAnswer : IImportConflictResolver
        {
            public bool Replace;
            public int Prompts;

            public bool PromptForReplacingContent(string content, IWindowOwnerResolver windowOwnerResolver)
            {
                Prompts++;
                return Replace;
            }
        }

        private class LastReport : IProgress<double>
        {
            public double Value;

            public void Report(double value) => Value = value;
        }

        // The main window that owns the prompt is WPF's; the importer only hands it on.
        private class NoWindowOwners : IWindowOwnerResolverProvider
        {
            public IWindowOwnerResolver GetThemeWindowOwnerResolver() => null;

            public IWindowOwnerResolver GetMainWindowResolver() => null;
        }

        private static (IPresetImporter importer, string presetsRoot, string package) Setup()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var engine = new EditorEngine(dataFolder);
            var container = EditorComposition.CreateContainer(engine.Gates);
            container.RegisterInstance<IWindowOwnerResolverProvider>(new NoWindowOwners());
            var importer = container.Resolve<IPresetImporter>();
            var package = Path.Combine(dataFolder, "package", "Presets");
            Directory.CreateDirectory(Path.Combine(package, "Callouts", "User"));
            File.WriteAllText(Path.Combine(package, "Callouts", "User", "Red.preset"), "red");
            return (importer, engine.ProgramInfoGate.GetPresetsRootFolderPath(), package);
        }

        [Fact]
        public void PackagedPresetsAreCopiedIntoTheUserPresetRoot()
        {
            var (importer, presetsRoot, package) = Setup();
            var progress = new LastReport();

            Assert.True(importer.ImportAsync(package, new ConflictAnswer(), progress).Result);

            Assert.Equal("red", File.ReadAllText(Path.Combine(presetsRoot, "Callouts", "User", "Red.preset")));
            Assert.Equal(1, progress.Value);
        }

        [Fact]
        public void ExistingUserPresetsAreKeptUnlessTheUserAgreesToReplaceThem()
        {
            var (importer, presetsRoot, package) = Setup();
            importer.ImportAsync(package, new ConflictAnswer(), new Progress<double>()).Wait();
            var copied = Path.Combine(presetsRoot, "Callouts", "User", "Red.preset");
            File.WriteAllText(copied, "mine");

            var declined = new ConflictAnswer { Replace = false };
            Assert.False(importer.ImportAsync(package, declined, new Progress<double>()).Result);
            Assert.Equal(1, declined.Prompts);
            Assert.Equal("mine", File.ReadAllText(copied));

            Assert.True(importer.ImportAsync(package, new ConflictAnswer { Replace = true }, new Progress<double>()).Result);
            Assert.Equal("red", File.ReadAllText(copied));
        }
    }
}
