/*
 * Tests how the MEF plug-in provider finds features, both in assemblies passed in and in DLLs in a
 * plug-in folder. DiscoverTwice keeps the argument of the FeaturesDiscovered event raised during
 * Initialize and enumerates its features twice. That lets a test tell whether the features are
 * composed once or made again on every pass.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using ObsaDex.ExtensibilityFramework.Composition;
using Xunit;

namespace UnitTests.ExtensibilityComposition
{
    /// <summary>
    /// Exported as IFeature, so discovery by attribute finds it in the test assembly. IFeature has
    /// no members, so the class is empty.
    /// </summary>
    [Export(typeof(IFeature))]
    public class ExportedFeature : IFeature
    {
    }

    public class MEFPluginProviderTests
    {
        private static IFeature[][] DiscoverTwice(Action<MEFPluginProvider> initialize)
        {
            // Disposed when DiscoverTwice returns, after both passes have run.
            using var provider = new MEFPluginProvider();
            FeaturesDiscoveredEventArgs discovered = null;
            provider.FeaturesDiscovered += (sender, e) => discovered = e;

            initialize(provider);

            // If the event was never raised, discovered is still null here and the call throws.
            return new[] { discovered.Features.ToArray(), discovered.Features.ToArray() };
        }

        [Fact]
        public void FeaturesExportedByAnAssemblyAreComposedOnceAndHandedToListeners()
        {
            var passes = DiscoverTwice(provider => provider.Initialize(new[] { typeof(ExportedFeature).Assembly }));

            // The test assembly holds other features too, but only this one carries an export
            // attribute, so it is the single match.
            var feature = Assert.IsType<ExportedFeature>(Assert.Single(passes[0]));
            // The same instance in both passes shows the features were composed once.
            Assert.Same(feature, Assert.Single(passes[1]));
        }

        [Fact]
        public void FeaturesInAPluginFolderAreFoundAndABrokenFileThereIsSkipped()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                // Plain text under a DLL name. Discovery skips it and still finds the real
                // plug-in.
                File.WriteAllText(Path.Combine(folder, "Broken.dll"), "not an assembly");
                SavePluginAssembly(Path.Combine(folder, "FolderPlugin.dll"));

                var passes = DiscoverTwice(provider => provider.Initialize(null, new[] { folder }));

                Assert.Equal("FolderFeature", Assert.Single(passes[0]).GetType().Name);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Writes an assembly that exports one feature, as a plug-in DLL would.</summary>
        private static void SavePluginAssembly(string path)
        {
            // A fresh assembly name on each call keeps it apart from any assembly loaded earlier
            // under the same name.
            var assembly = new PersistedAssemblyBuilder(new AssemblyName("FolderPlugin" + Guid.NewGuid().ToString("N")), typeof(object).Assembly);
            var type = assembly.DefineDynamicModule("FolderPlugin")
                .DefineType("FolderFeature", TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { typeof(IFeature) });
            // A public parameterless constructor, so the composition can create the type.
            type.DefineDefaultConstructor(MethodAttributes.Public);
            // The same export attribute as on ExportedFeature.
            type.SetCustomAttribute(new CustomAttributeBuilder(typeof(ExportAttribute).GetConstructor(new[] { typeof(Type) }), new object[] { typeof(IFeature) }));
            type.CreateType();
            assembly.Save(path);
        }
    }
}
