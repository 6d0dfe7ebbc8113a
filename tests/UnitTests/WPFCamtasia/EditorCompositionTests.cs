/*
 * Resolves services from a freshly built EditorComposition container and checks the behaviour they
 * are composed with: zip-slip detection over real archives, default export presets, native error
 * reporting and feature switches. Every test makes its own container over a random temp data
 * folder. Where a service would show WPF dialogs, a recording displayer is registered before the
 * resolve, so the resolved interpreter is built around it.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Editor;
using InteropDependencies.ErrorHandling;
using InteropDependencies.ExternalWebAccess;
using WPFCamtasia.ErrorHandling;
using WPFCamtasia.Initialization;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Zip;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class EditorCompositionTests
    {
        /// <summary>
        /// A new random folder each call keeps engines from different tests apart.
        /// </summary>
        private static EditorEngine Engine() => new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

        [Fact]
        public void OnlyTheArchiveWithAnEntryOutsideItsFolderIsFlaggedAndRefused()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Each archive holds the same ordinary entry followed by the one entry under test, so
            // only that second entry decides the outcome.
            string Archive(string name, string entry)
            {
                var path = Path.Combine(folder, name);
                using var archive = ZipFile.Open(path, ZipArchiveMode.Create);
                archive.CreateEntry("Library/asset.png");
                archive.CreateEntry(entry);
                return path;
            }
            // "Library/sub/../other.png" collapses to "Library/other.png", which stays inside the
            // archive's root.
            var safe = Archive("Safe.libzip", "Library/sub/../other.png");
            // "Library/../../outside.txt" collapses to "../outside.txt", one level above the root.
            var unsafeArchive = Archive("Unsafe.libzip", "Library/../../outside.txt");
            var checker = EditorComposition.CreateContainer(new EditorEngine(folder).Gates).Resolve<IZipSlipChecker>();

            // Of the two archives, only the one whose entry climbs out is returned.
            Assert.Equal(new[] { unsafeArchive }, checker.ZipFilesContainingZipSlip(new[] { safe, unsafeArchive }));
            Assert.True(checker.ValidateZipSlipVulnerability(safe));
            // Given several archives, validation fails if any one of them holds such an entry.
            Assert.False(checker.ValidateZipSlipVulnerability(safe, unsafeArchive));
        }

        [Fact]
        public void TheEditorsExportPresetsHoldTheDefaultEachExporterFileTypeOpensWith()
        {
            var presets = EditorComposition.CreateContainer(Engine().Gates).Resolve<global::WPFCommonFiles.Exporter.Presets.IExporterPresetsService>();

            // Each listed file type must have at least one default preset.
            foreach (var type in new[] { ExporterFileType.MP4, ExporterFileType.M4A, ExporterFileType.GIF, ExporterFileType.MP4SmartPlayer, ExporterFileType.WebM })
                Assert.Contains(presets.DefaultPresets, preset => preset.Type == type);
        }

        /// <summary>
        /// Records every error shown; the shorter overloads funnel into the three-argument one,
        /// defaulting to OK buttons and HELP_INDEX.
        /// </summary>
        private sealed class ErrorDialogs : INativeErrorDisplayer
        {
            public readonly List<(string Message, HelpTopics HelpTopic)> Shown = new List<(string, HelpTopics)>();
            public bool DisplayError(string message) => DisplayError(message, DialogButtonTypes.Ok);
            public bool DisplayError(string message, DialogButtonTypes buttonsToShow) => DisplayError(message, buttonsToShow, HelpTopics.HELP_INDEX);
            public bool DisplayError(string message, DialogButtonTypes buttonsToShow, HelpTopics helpTopic) { Shown.Add((message, helpTopic)); return true; }
        }

        [Fact]
        public void ANativeImportErrorIsShownWithItsFileAndHelpTopicAndNoErrorShowsNothing()
        {
            var container = EditorComposition.CreateContainer(Engine().Gates);
            var dialogs = new ErrorDialogs();
            // Registered before the interpreter is resolved, so the interpreter is built around
            // this recorder rather than a real dialog.
            container.RegisterInstance<INativeErrorDisplayer>(dialogs);
            var interpreter = container.Resolve<INativeErrorInterpreter>();

            // Code 0 counts as handled and shows no dialog.
            Assert.True(interpreter.InterpretNativeError(new NativeErrorData(0, new List<string>())));
            Assert.Empty(dialogs.Shown);

            // The file list carried by the error should appear in the text of the first dialog.
            interpreter.InterpretNativeError(new NativeErrorData(3, new List<string> { "clip.mpg" }));
            interpreter.InterpretNativeError(new NativeErrorData(1, new List<string>()));

            Assert.Contains("clip.mpg", dialogs.Shown[0].Message);
            // The second error, with no files, is shown with the supported-formats help topic.
            Assert.Equal(HelpTopics.HELP_WIN_SUPPORTED_FORMATS, dialogs.Shown[1].HelpTopic);
        }

        [Fact]
        public void TheFeaturesSwitchAnswersFromWhatWasRegisteredAndOverridden()
        {
            var container = EditorComposition.CreateContainer(Engine().Gates);
            var featureSwitches = container.Resolve<ObsaDex.ExtensibilityFramework.Camtasia.IFeatureSwitchAppContext>();
            featureSwitches.RegisterFeature("ShotList", false);
            featureSwitches.RegisterFeature("InProductMessaging", true);
            // An override takes effect even for a feature that was never registered.
            featureSwitches.OverrideEnabledState("BehaviorsV18", true);
            var manager = container.Resolve<FeatureSwitching.ICamtasiaFeatureManager>();

            Assert.False(manager.IsFeatureEnabled("ShotList"));
            Assert.True(manager.IsFeatureEnabled("InProductMessaging"));
            Assert.True(manager.IsFeatureEnabled("BehaviorsV18"));
            // A switch no feature registered is off.
            Assert.False(featureSwitches.IsFeatureEnabled("DebugMenu"));
        }

    }
}
