/*
 * Shows that a plug-in without any export attribute is found by its base type, and that its output
 * module reaches the feature provider. The plug-in creates one output module that prepares without
 * asking and fails every output. The test follows that module from discovery, through the
 * FeaturesDiscovered event and FeatureProvider, and out through TryOutputAsync.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using Xunit;

namespace UnitTests.ExtensibilityPlugins
{
    /// <summary>
    /// No Export attribute, so only discovery by base type finds it.
    /// </summary>
    public sealed class UnexportedOutputPlugin : ObsaDexPlugin
    {
        public override string Id => "{00000000-0000-0000-0000-0000000000A1}";
        public override string Name => "Unexported";
        public override Icon PluginIcon => null;

        protected override IEnumerable<IFeatureModule> CreateModules(string moduleId)
        {
            // One output per module id, built with the plug-in's ContextProvider.
            return new IFeatureModule[] { new PluginOutput(this, ContextProvider, moduleId) };
        }

        private sealed class PluginOutput : ObsaDexOutput
        {
            public PluginOutput(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
                : base(plugin, appContextProvider, moduleId)
            {
            }

            public override bool CanCancel => false;
            public override bool CanReportProgress => false;
            public override bool CanShowOptions => false;
            public override IEnumerable<FileFormat> SupportedFileFormats => new[] { FileFormat.FileFormatMp4 };
            public override void ShowOptions()
            {
            }

            /// <summary>
            /// Prepares at once, without a prompt, for any files.
            /// </summary>
            protected override Task<bool> PrepareOutputAsync(string suggestedFileName, IEnumerable<FileMetadata> files, bool promptlessOutput) => Task.FromResult(true);

            /// <summary>
            /// Every output fails with this message, whatever the files.
            /// </summary>
            protected override Task<OutputResultInfo> OutputAsync(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
                => Task.FromResult(FailedResult("no destination"));
        }
    }

    public class PluginDiscoveryTests
    {
        [Fact]
        public async Task APluginFoundByItsBaseTypeHandsItsOutputModuleToTheFeatureProvider()
        {
            var featureProvider = new FeatureProvider { AppContextProvider = new AppContextProvider() };
            using var pluginProvider = new MEFPluginProvider();
            // Wired before Initialize, since the features are handed over only through this event.
            pluginProvider.FeaturesDiscovered += (sender, e) => featureProvider.AddFeatures(e.Features);

            // The third argument lists the base types to search for; without it this plug-in would
            // not be found.
            pluginProvider.Initialize(new[] { typeof(UnexportedOutputPlugin).Assembly }, null, new[] { typeof(ObsaDexPlugin) });

            var output = Assert.Single(featureProvider.GetModules<ObsaDexOutput>());
            // The output carries the id of the plug-in that made it.
            Assert.Equal("{00000000-0000-0000-0000-0000000000A1}", output.PluginId);
            var result = await output.TryOutputAsync(new List<FileMetadata>(), null, CancellationToken.None);
            // The failed result comes back from TryOutputAsync as OutputResult.Error, with its
            // message intact.
            Assert.Equal(OutputResult.Error, result.Result);
            Assert.Equal("no destination", result.Message);
        }
    }
}
