using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using ObsaDex.ExtensibilityFramework.Plugins;
using Xunit;

namespace UnitTests.ExtensibilityPlugins
{
    public interface ITestPlugin
    {
    }

    [Export(typeof(ITestPlugin))]
    [PluginMetadata("{plugin-a}", "4.8")]
    public class VersionedPlugin : ITestPlugin
    {
        public static int Created;

        public VersionedPlugin()
        {
            Created++;
        }
    }

    [Export(typeof(ITestPlugin))]
    [PluginMetadata("{plugin-b}")]
    public class UnversionedPlugin : ITestPlugin
    {
    }

    public class PluginMetadataTests
    {
        [Fact]
        public void AHostReadsEachPluginsIdAndDotNetVersionWithoutCreatingIt()
        {
            using var container = new CompositionContainer(new TypeCatalog(typeof(VersionedPlugin), typeof(UnversionedPlugin)));

            var metadata = container.GetExports<ITestPlugin, IPluginMetadata>()
                .Select(export => export.Metadata.PluginId + " " + export.Metadata.DotNetVersion)
                .OrderBy(text => text);

            Assert.Equal(new[] { "{plugin-a} 4.8", "{plugin-b} 4.6" }, metadata);
            Assert.Equal(0, VersionedPlugin.Created);
        }
    }
}
