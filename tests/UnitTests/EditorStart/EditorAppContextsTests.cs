/*
 * Tests the app contexts that the editor composition puts into the shared provider, and that they
 * reach the engine's gates. Each test builds an engine over a fresh temporary folder, makes the
 * container from its gates, and lets AddAppContexts fill an AppContextProvider. The features then
 * get help, storage, messaging and analytics only through that provider. What the gates record,
 * such as launched topics and tracked events, is how the tests see each call arrive.
 */
using System;
using System.IO;
using System.Linq;
using Editor;
using ObsaDex.ExtensibilityFramework.Camtasia;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCamtasia.Features.BehaviorsV18;
using WPFCamtasia.Features.BehaviorsV9;
using WPFCamtasia.Features.ProductionSpeedTest;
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

            // The topic reaches the URL launcher gate exactly as it was passed.
            contexts.GetContext<IHelpAppContext>().LaunchOnlineHelp("Sharing");

            Assert.Equal(new[] { "Sharing" }, engine.UrlLauncherGate.Launched);
            // Feature storage lives below the local app data path that the program-info gate
            // reports.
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

            // A message with no leading version tag is not shown: the check returns false and the
            // panel stays closed.
            engine.InProductMessages.Message = "Welcome";
            Assert.False(contexts.GetContext<IInProductMessageChecker>().CheckForMessage());
            Assert.False(notification.IsPanelOpen);

            // With the "[1]" tag the message is shown, and its HTML entity is decoded, so "&amp;"
            // becomes "&".
            engine.InProductMessages.Message = "[1]Tips &amp; tricks";
            Assert.True(contexts.GetContext<IInProductMessageChecker>().CheckForMessage());
            Assert.Equal("Tips & tricks", notification.ActiveNotification.Contents);
            // The container's hub under the other interface of the same name is the very instance
            // the provider hands out, so both views share one message.
            Assert.Same(hub, container.Resolve<global::WPFCommonFiles.Notifications.IInProductMessagingHub>());

            notification.DismissNotificationCommand.Execute(null);
            Assert.False(notification.IsPanelOpen);
            // Dismissing closes the panel and tracks the event through the analytics gate.
            Assert.Contains("InProductMessageDismissed", engine.AnalyticsGate.Tracked);
        }

        [Fact]
        public void EachFeatureIsInitializedBeforeItIsAskedIfEnabledAndOnlyEnabledOnesGiveModulesAsTheBehaviorsDo()
        {
            var container = EditorComposition.CreateContainer(new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).Gates);
            var contexts = new AppContextProvider();
            EditorComposition.AddAppContexts(container, contexts);
            var featureProvider = new FeatureProvider { AppContextProvider = contexts };

            // The speed test knows whether it is enabled only once initialized; its switch is off.
            featureProvider.AddFeatures(new IFeature[] { new ProductionSpeedTestFeature(), new BehaviorsV9Feature(), new BehaviorsV18Feature() });

            // Resolved after AddFeatures, so it reflects each feature's answer once that feature
            // is initialized.
            var manager = container.Resolve<FeatureSwitching.ICamtasiaFeatureManager>();
            Assert.False(manager.IsFeatureEnabled("ProductionSpeedTest"));
            // The speed test is off, so it gives no help-menu modules and the list is empty.
            Assert.Empty(featureProvider.GetModules<global::WPFCamtasia.Extensibility.HelpMenu.IHelpMenuModule>());
            Assert.True(manager.IsFeatureEnabled("BehaviorsV18"));
            var behaviors = featureProvider.GetModules<IBehaviorModule>().ToList();
            // The eleven behavior modules come from the two enabled behavior features together.
            Assert.Equal(11, behaviors.Count);
            // Each module names its effect type and category as text, and both must parse as their
            // enums, so a misspelled name fails here.
            Assert.All(behaviors, module => Assert.True(Enum.TryParse<InteropDependencies.Effects.EffectType>(module.EffectType, out _) && Enum.TryParse<BehaviorCategory>(module.Category, out _)));
        }
    }
}
