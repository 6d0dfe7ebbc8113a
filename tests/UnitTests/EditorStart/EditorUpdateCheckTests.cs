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
            container.RegisterInstance<IRegistry>(registry);
            // The server environment manager reads the editor interop, whose members carry WPF types.
            container.RegisterInstance(CallRecorder.Create<IServerEnvironmentManager>().Proxy);
            return (engine, container.Resolve<ICamtasiaUpdateService>());
        }

        [Fact]
        public async Task TheStartupUpdateCheckGoesThroughTheEnginesUpdaterAndReturnsToIdleWithNoUpdate()
        {
            var (engine, service) = Compose(new MemoryRegistry());
            engine.EditorConfig.UpdaterConfig.EnableAutomaticUpdateCheck = true;
            var states = new List<IUpdaterState>();
            service.UpdaterStateChanged += (sender, e) => states.Add(e.UpdaterState);
            service.Initialize();

            await service.CheckForUpdatesAsync();

            Assert.Collection(states,
                s => Assert.IsType<IdleUpdaterState>(s),
                s => Assert.IsType<CheckingUpdaterState>(s),
                s => Assert.IsType<IdleUpdaterState>(s));
        }

        [Fact]
        public void ADeploymentThatForbidsUpdateChecksGetsTheServiceThatDoesNothing()
        {
            var registry = new MemoryRegistry();
            registry.SetValue(@"HKEY_LOCAL_MACHINE\" + EditionConstantsCS.RegistryKeyPathProvider.CamtasiaRegistryKeyPath, "AllowCheckForUpdates", 0);

            Assert.IsType<NoOpUpdaterService>(Compose(registry).Service);
        }
    }
}
