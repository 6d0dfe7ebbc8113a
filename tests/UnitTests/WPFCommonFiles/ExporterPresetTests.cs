/*
 * Exercises ExporterPresetSerializer round trips over DefaultExporterPresets, preset validation
 * and repair, the BatchExporterHelper conversions from a preset to batch settings, and
 * ExporterPresetsService saving and reloading user presets. The service test runs against the real
 * presets folder through a CallRecorder IHardDriveStorage whose answers call System.IO. Because of
 * that, each file it creates carries a GUID name and is removed in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.Logging;
using SystemWrapper.IO;
using UnitTests.Recorder;
using WPFCommonFiles.Batch;
using WPFCommonFiles.Exporter;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.FileAccessor;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    public class ExporterPresetTests
    {
        private readonly ExporterPresetSerializer _serializer = new ExporterPresetSerializer();

        [Fact]
        public void EveryDefaultPresetIsSavedAndReadBackWithItsTypeAndSettings()
        {
            List<ExporterPreset> defaults = DefaultExporterPresets.CreateDefaultPresets();

            // Default presets are named with a leading asterisk, the same form
            // GetPresetFromRegistryPresetName accepts for them.
            Assert.Equal(new[] { "*MP4", "*GIF", "*M4A", "*SmartPlayer", "*WebM" }, defaults.Select(DefaultExporterPresets.GetDefaultPresetName));
            foreach (ExporterPreset preset in defaults)
            {
                ExporterPreset read = _serializer.Deserialize(_serializer.Serialize(preset));

                Assert.Equal(preset.Type, read.Type);
                Assert.Equal(preset.Version, read.Version);
                // Settings are compared by runtime type and order, which shows each one was
                // rebuilt as its own class.
                Assert.Equal(preset.TypeSettings.Select(s => s.GetType()), read.TypeSettings.Select(s => s.GetType()));
                Assert.True(read.IsValid());
                // The display name and default flag are not stored: a user preset is named after its file.
                Assert.Null(read.DisplayName);
                Assert.False(read.IsDefault);
            }
        }

        [Fact]
        public void PresetFilesMissingARequiredValueOrNamingAnUnknownSettingAreRefused()
        {
            string saved = _serializer.Serialize(DefaultExporterPresets.CreateDefaultPresets().First(p => p.Type == ExporterFileType.M4A));

            // Renaming the Type property leaves a required value missing; ThrowsAny also accepts
            // subclasses of JsonException.
            Assert.ThrowsAny<JsonException>(() => _serializer.Deserialize(saved.Replace("\"Type\"", "\"Kind\"")));
            // A type name outside the known settings classes must likewise stop deserialization.
            Assert.ThrowsAny<JsonException>(() => _serializer.Deserialize(saved.Replace("ExporterAudioData", "ProcessStartInfo")));
        }

        [Fact]
        public void AnInvalidSettingRejectsThePresetUntilItIsFixed()
        {
            ExporterPreset webm = DefaultExporterPresets.CreateDefaultPresets().First(p => p.Type == ExporterFileType.WebM);
            var encoding = webm.TypeSettings.OfType<ExporterWebMEncodingData>().Single();
            // -1 is out of range, and one bad setting makes the whole preset invalid.
            encoding.KeyframeRate = -1;

            Assert.False(webm.IsValid());
            webm.FixWithDefaultValueIfInvalid();
            Assert.True(webm.IsValid());
            // Repair restores the setting in place, to a keyframe rate of 2.
            Assert.Equal(2, encoding.KeyframeRate);
        }

        [Fact]
        public void BatchSettingsTakeTheProjectSizeRoundedToEvenAndKeyframesInFrames()
        {
            ExporterPreset webm = DefaultExporterPresets.CreateDefaultPresets().First(p => p.Type == ExporterFileType.WebM);

            // Each odd project dimension drops by one to the even value below it, so 1281 by 721
            // becomes 1280 by 720.
            using var settings = BatchExporterHelper.CreateWebMExporterSettings(webm, (1281, 721));

            Assert.Equal(1280, settings.OutputWidth);
            Assert.Equal(720, settings.OutputHeight);
            // The default keyframe rate of 2 comes out here as an interval of 60 frames.
            Assert.Equal(60, settings.KeyframeInterval);
            Assert.Equal(192000, settings.AudioBitrate);
        }

        [Fact]
        public void BatchCaptionsFollowTheFirstCaptionsSettingAndAreOffWithoutOne()
        {
            var presets = DefaultExporterPresets.CreateDefaultPresets();
            ExporterPreset mp4 = presets.First(p => p.Type == ExporterFileType.MP4);
            ExporterPreset m4a = presets.First(p => p.Type == ExporterFileType.M4A);
            // A second, disabled captions setting is appended after the default one, which stays
            // on.
            mp4.TypeSettings = mp4.TypeSettings.Append(new ExporterCaptionsData { ShouldRenderCaptions = false }).ToList();

            // Only the first captions setting decides, so the appended false one is ignored; M4A
            // has no captions setting at all, so its captions are off.
            Assert.True(BatchExporterHelper.ShouldRenderCaptions(mp4));
            Assert.False(BatchExporterHelper.ShouldRenderCaptions(m4a));
            mp4.TypeSettings.OfType<ExporterCaptionsData>().First().ShouldRenderCaptions = false;
            Assert.False(BatchExporterHelper.ShouldRenderCaptions(mp4));
        }
        [Fact]
        public void AUserPresetIsReadBackUnderItsFileNameWhileNewerFilesStayAndUnversionedOnesAreDeleted()
        {
            // No class implements IHardDriveStorage yet; this one answers from the disk.
            var (storage, storageCalls) = CallRecorder.Create<IHardDriveStorage>();
            // Each answer treats its first argument as the path, and DeleteFile returns null as
            // the result of a void call.
            storageCalls.Answers[nameof(IHardDriveStorage.DirectoryExist)] = a => Directory.Exists((string)a[0]);
            storageCalls.Answers[nameof(IHardDriveStorage.FileExist)] = a => File.Exists((string)a[0]);
            storageCalls.Answers[nameof(IHardDriveStorage.DeleteFile)] = a => { File.Delete((string)a[0]); return null; };
            // The service is built twice so that the loader is a separate instance and sees only
            // what the saver left on disk.
            ExporterPresetsService Service() => new ExporterPresetsService(
                new JsonFileAccessor<ExporterPreset>(new FileWrap(), new DirectoryWrap(), _serializer, new VersionValidator()),
                storage, CallRecorder.Create<IErrorLogger>().Proxy, new DirectoryWrap(), new FileWrap());
            var saver = Service();
            string name = "preset-" + Guid.NewGuid();
            ExporterPreset gif = DefaultExporterPresets.CreateDefaultPresets().First(p => p.Type == ExporterFileType.GIF);
            gif.DisplayName = name;
            gif.IsDefault = false;
            ExporterPreset newer = DefaultExporterPresets.CreateDefaultPresets().First();
            // This version is above the one the reader handles, so the file must be kept on disk
            // but not listed among the user presets.
            newer.Version = new Version(1, 2, 0);
            string newerFile = saver.GetPresetFilePath(name + "-newer"), unversionedFile = saver.GetPresetFilePath(name + "-broken");
            try
            {
                saver.SavePreset(gif);
                File.WriteAllText(newerFile, _serializer.Serialize(newer));
                // An empty object carries no version, and such a file is deleted on load.
                File.WriteAllText(unversionedFile, "{}");

                var loader = Service();
                loader.InitializeExistingPresets();

                // The newer file's name also starts with name, so Single shows that file was not
                // loaded.
                ExporterPreset read = Assert.Single(loader.UserPresets, p => p.DisplayName.StartsWith(name));
                Assert.Equal((name, ExporterFileType.GIF), (read.DisplayName, read.Type));
                // The saved name resolves to the very instance held in UserPresets, while "*GIF"
                // still yields the built-in default.
                Assert.Same(read, loader.GetPresetFromRegistryPresetName(ExporterPresetsService.GetSavedPresetName(read)));
                Assert.True(loader.GetPresetFromRegistryPresetName("*GIF").IsDefault);
                Assert.True(File.Exists(newerFile));
                Assert.False(File.Exists(unversionedFile));
            }
            finally
            {
                // This cleanup runs even after a failed assertion, and File.Delete does not throw
                // for a file that is already gone.
                saver.DeletePreset(name);
                File.Delete(newerFile);
                File.Delete(unversionedFile);
            }
        }
    }
}
