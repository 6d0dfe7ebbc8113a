/*
 * Drives the editor's update check through the service that the composition resolves, with the
 * registry and the server environment replaced by in-memory versions. Compose registers these in
 * the container before it resolves the service, so the service is built with them. One test feeds
 * the engine's updater a local updates list and follows the state events to a finished download.
 * The other shows that a registry value forbidding checks gives a service that does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Editor;
using SystemInterface.Microsoft.Win32;
using UnitTests.Recorder;
using WPFCamtasia.Initialization;
using WPFCommonFiles.EnvironmentTargeting;
using WPFCommonFiles.Updater;
using WPFCommonFiles.Updater.States;
using Xunit;

namespace UnitTests.EditorStart
{
    /// <summary>
    /// The update check that the editor's startup asks the engine for, served by the update service
    /// that the composition picks for the deployment.
    /// </summary>
    public class EditorUpdateCheckTests
    {
        private static (EditorEngine Engine, ICamtasiaUpdateService Service) Compose(MemoryRegistry registry)
        {
            var engine = new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var container = EditorComposition.CreateContainer(engine.Gates);
            // Registered after the container is made but before Resolve, so the service resolved
            // below uses this registry.
            container.RegisterInstance<IRegistry>(registry);
            // The server environment manager reads the editor interop, whose members carry WPF types.
            container.RegisterInstance(CallRecorder.Create<IServerEnvironmentManager>().Proxy);
            return (engine, container.Resolve<ICamtasiaUpdateService>());
        }

        [Fact]
        public async Task TheStartupUpdateCheckOfAFreshEditorDownloadsANewerUpdate()
        {
            var (engine, service) = Compose(new MemoryRegistry());
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // The setup file is 200000 bytes, and the downloaded copy is checked against that
            // size.
            File.WriteAllBytes(Path.Combine(folder, "Setup-2024.0.5.exe"), new byte[200000]);
            engine.Updater.UpdatesFile = Path.Combine(folder, "Updates.json");
            // One release entry whose File is a bare name, found beside the updates list.
            File.WriteAllText(engine.Updater.UpdatesFile, "[{\"Product\":\"Camtasia\",\"Version\":\"2024.0.5\",\"Ring\":\"Release\",\"File\":\"Setup-2024.0.5.exe\"}]");
            var states = new List<IUpdaterState>();
            // Subscribed before Initialize so that no state change is missed; the states are
            // indexed from zero.
            service.UpdaterStateChanged += (sender, e) => states.Add(e.UpdaterState);
            service.Initialize();

            await service.CheckForUpdatesAsync();

            // The third state is the finished download at 100 percent, and the fourth is the
            // install offer for the listed version.
            Assert.Equal(100, Assert.IsType<DownloadingUpdaterState>(states[2]).Progress);
            Assert.Equal(new Version(2024, 0, 5), Assert.IsType<ReadyToInstallUpdaterState>(states[3]).UpdateVersion);
            // The update is copied whole under the temp folder as Updates, then the version, then
            // the file name.
            Assert.Equal(200000, new FileInfo(Path.Combine(Path.GetTempPath(), "Updates", "2024.0.5", "Setup-2024.0.5.exe")).Length);
        }

        [Fact]
        public void ADeploymentThatForbidsUpdateChecksGetsTheServiceThatDoesNothing()
        {
            var registry = new MemoryRegistry();
            // A zero AllowCheckForUpdates value under the machine key is enough to turn checking
            // off.
            registry.SetValue(@"HKEY_LOCAL_MACHINE\" + EditionConstantsCS.RegistryKeyPathProvider.CamtasiaRegistryKeyPath, "AllowCheckForUpdates", 0);

            Assert.IsType<NoOpUpdaterService>(Compose(registry).Service);
        }
    }
}
