using System.IO;
using System.Linq;
using Editor;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Camtasia;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCamtasia.Features.BehaviorsV18;
using WPFCamtasia.Initialization;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Extensibility.Contexts;
using WPFCommonFiles.Features.HighFrameRate;
using Xunit;

namespace UnitTests.EditorStart
{
    /// <summary>
    /// The high frame rate feature as the plug-in system starts it with the editor's app contexts.
    /// </summary>
    public class HighFrameRateFeatureTests
    {
        [Fact]
        public void TheFeatureGivesItsEditRateModuleAndTheFeaturesAfterItStartAndAChosenRateReachesTheProject()
        {
            var engine = new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var contexts = new AppContextProvider();
            EditorComposition.AddAppContexts(EditorComposition.CreateContainer(engine.Gates), contexts);
            var featureProvider = new FeatureProvider { AppContextProvider = contexts };

            featureProvider.AddFeatures(new IFeature[] { new HighFrameRateFeature(), new BehaviorsV18Feature() });

            Assert.Single(featureProvider.GetModules<IProjectEditRateModifierModule>());
            Assert.Contains("60", featureProvider.GetModules<IProductionFrameRateProviderModule>().Single().GetFrameRateOptions());
            Assert.NotEmpty(featureProvider.GetModules<IBehaviorModule>());

            // The project's rate view model offers the editor's rates up to the engine's highest and
            // starts on the project's rate; the chosen one goes to the engine and comes back as the project's.
            var context = contexts.GetContext<IProjectEditRateAppContext>();
            var viewModel = new ProjectEditRateModifierViewModel(context);
            Assert.Equal(new[] { 25d, 30d, 50d, 60d }, viewModel.ProjectEditRateCollection.Select(choice => choice.EditRate));
            Assert.Equal(30d, viewModel.ProjectEditRateChoice.EditRate);
            Assert.Equal(60, context.HighFrameRateRate);

            viewModel.ProjectEditRateChoice = viewModel.ProjectEditRateCollection.Last();
            viewModel.UpdateProjectEditRate();

            Assert.Equal(60d, engine.ProjectEditRateGate.EditRate);
            Assert.Equal(60d, context.ProjectEditRateViewModel.EditRate);
        }
    }
}
