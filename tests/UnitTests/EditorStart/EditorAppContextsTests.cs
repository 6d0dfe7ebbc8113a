using System.IO;
using Editor;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCamtasia.Initialization;
using Xunit;

namespace UnitTests.EditorStart
{
    /// <summary>
    /// The app contexts that the features find in the shared list, as the composition fills it from
    /// the engine's gates and the editor's classes.
    /// </summary>
    public class EditorAppContextsTests
    {
        [Fact]
        public void AFeaturesHelpRequestAndFileStorageGoThroughTheEnginesGates()
        {
            var engine = new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var contexts = new AppContextProvider();
            EditorComposition.AddAppContexts(EditorComposition.CreateContainer(engine.Gates), contexts);

            contexts.GetContext<IHelpAppContext>().LaunchOnlineHelp("Sharing");

            Assert.Equal(new[] { "Sharing" }, engine.UrlLauncherGate.Launched);
            Assert.StartsWith(engine.ProgramInfoGate.GetCamtasiaLocalAppDataPath(), contexts.GetContext<IFeatureFileStorageAppContext>().LocalAppDataFileStoragePath);
        }
    }
}
