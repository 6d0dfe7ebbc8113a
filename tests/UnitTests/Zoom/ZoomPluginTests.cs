/*
 * Checks that ZoomPlugin, given to a FeatureProvider, yields exactly one import module and one
 * output module from the same plug-in, and that PreferencesManager writes its preferences to a
 * file in a given folder and reads them back. PreferencesManager is static, so Initialize, Read,
 * Write and ClearPreferences all act on one shared state. Initialize alone leaves the defaults in
 * place until Read is called.
 */
using System;
using System.IO;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Composition;
using ObsaDex.ExtensibilityFramework.Plugins.Import;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using Xunit;
using Zoom;
using Zoom.DataTypes;

namespace UnitTests.Zoom
{
    [Collection("Zoom service")]
    public class ZoomPluginTests
    {
        private static string NewFolder()
        {
            // A GUID keeps each test's folder apart from every other run.
            string folder = Path.Combine(Path.GetTempPath(), "zoom-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ThePluginHandsItsImportAndOutputModulesToTheFeatureProvider()
        {
            // The editor's folder scan loads Zoom.dll only where WPF runs (its controls are WPF
            // types); here the plug-in is handed to the provider as the scan hands it on.
            var featureProvider = new FeatureProvider { AppContextProvider = new AppContextProvider() };

            featureProvider.AddFeatures(new IFeature[] { new ZoomPlugin() });

            var import = Assert.Single(featureProvider.GetModules<ObsaDexImport>());
            var output = Assert.Single(featureProvider.GetModules<ObsaDexOutput>());
            Assert.Equal("{6E6C4775-267C-4656-A71C-01F7AD07F1FC}", import.PluginId);
            Assert.Same(import.Plugin, output.Plugin);
            // Both modules carry the same plug-in instance and the same module id.
            Assert.Equal(import.ModuleId, output.ModuleId);
        }

        [Fact]
        public void PreferencesAreSavedToZoomSettingsXmlAndReadBack()
        {
            string folder = NewFolder();
            PreferencesManager.Initialize(folder);
            PreferencesManager.Preferences.DefaultImportType = ImportType.ImportToMediaBin;
            PreferencesManager.Preferences.ShowMissingMediaWarning = false;
            // Write reports success with true.
            Assert.True(PreferencesManager.Write());

            PreferencesManager.Initialize(folder);
            // Right after Initialize the warning is back at its default, true, so the value seen
            // after Read really comes from disk.
            Assert.True(PreferencesManager.Preferences.ShowMissingMediaWarning);
            // Only Read loads the saved values over the defaults.
            PreferencesManager.Read();

            Assert.True(File.Exists(Path.Combine(folder, "ZoomSettings.xml")));
            Assert.Equal(ImportType.ImportToMediaBin, PreferencesManager.Preferences.DefaultImportType);
            Assert.False(PreferencesManager.Preferences.ShowMissingMediaWarning);

            // Clearing restores the warning and keeps the import type, on disk too.
            PreferencesManager.ClearPreferences();
            // Initialize and Read again to show the cleared state was written to disk, not just
            // held in memory.
            PreferencesManager.Initialize(folder);
            PreferencesManager.Read();
            Assert.True(PreferencesManager.Preferences.ShowMissingMediaWarning);
            Assert.Equal(ImportType.ImportToMediaBin, PreferencesManager.Preferences.DefaultImportType);
        }
    }
}
