using System;
using System.IO;
using System.Linq;
using Editor;
using ObsaDex.ExtensibilityFramework.Camtasia;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCamtasia.Features.BehaviorsV18;
using WPFCamtasia.Features.BehaviorsV9;
using WPFCamtasia.InProductMessaging;
using WPFCamtasia.Initialization;
using WPFCommonFiles.DataTypes;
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

        [Fact]
        public void OnlyAVersionedMessageFromTheEngineIsShownOnTheHubTheDebugMenuSharesAndDismissingItIsSignalled()
        {
            var engine = new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var container = EditorComposition.CreateContainer(engine.Gates);
            var contexts = new AppContextProvider();
            EditorComposition.AddAppContexts(container, contexts);
            var hub = contexts.GetContext<IInProductMessagingHub>();
            var notification = new NotificationViewModel(hub, contexts.GetContext<IAnalyticsAppContext>());

            engine.InProductMessages.Message = "Welcome";
            Assert.False(contexts.GetContext<IInProductMessageChecker>().CheckForMessage());
            Assert.False(notification.IsPanelOpen);

            engine.InProductMessages.Message = "[1]Tips &amp; tricks";
            Assert.True(contexts.GetContext<IInProductMessageChecker>().CheckForMessage());
            Assert.Equal("Tips & tricks", notification.ActiveNotification.Contents);
            Assert.Same(hub, container.Resolve<global::WPFCommonFiles.Notifications.IInProductMessagingHub>());

            notification.DismissNotificationCommand.Execute(null);
            Assert.False(notification.IsPanelOpen);
            Assert.Contains("InProductMessageDismissed", engine.AnalyticsGate.Tracked);
        }

        [Fact]
        public void TheBehaviorFeaturesGiveTheirEffectsAsBehaviorModulesAndV18TurnsItsSwitchOn()
        {
            var container = EditorComposition.CreateContainer(new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).Gates);
            var contexts = new AppContextProvider();
            EditorComposition.AddAppContexts(container, contexts);
            var behaviorsV18 = new BehaviorsV18Feature();
            behaviorsV18.Initialize(contexts);

            var modules = new BehaviorsV9Feature().GetModules().Concat(behaviorsV18.GetModules()).Cast<IBehaviorModule>().ToList();

            Assert.Equal(11, modules.Count);
            Assert.All(modules, module => Assert.True(Enum.TryParse<InteropDependencies.Effects.EffectType>(module.EffectType, out _) && Enum.TryParse<BehaviorCategory>(module.Category, out _)));
            Assert.True(container.Resolve<FeatureSwitching.ICamtasiaFeatureManager>().IsFeatureEnabled("BehaviorsV18"));
        }
    }
}
