/*
 * Builds the built-in export presets and maps each of them to a short saved name.
 * CreateDefaultPresets makes one preset for every value of the export file-type enum. Each preset
 * is flagged as default, gets a localized display name, and holds a fixed list of settings objects
 * in their default state. The loop over the enum and the switch inside it must stay in step,
 * because an enum value with no case makes CreateDefaultPresets throw. GetDefaultPresetName must
 * also stay in step, because the service uses it to match default presets by name.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles.Exporter.Presets
{
    public static class DefaultExporterPresets
    {
        /// <summary>
        /// These saved names are what GetDefaultPresetName returns for default presets. The presets
        /// service compares them against a stored name to find the matching default preset.
        /// </summary>
        public const string MP4DefaultPresetSavedName = "*MP4";
        public const string GIFDefaultPresetSavedName = "*GIF";
        public const string M4ADefaultPresetSavedName = "*M4A";
        public const string SmartPlayerDefaultPresetSavedName = "*SmartPlayer";
        public const string WebMDefaultPresetSavedName = "*WebM";


        /// <summary>
        /// Each call builds new preset and settings instances, so callers never share objects with
        /// each other. The list follows the order in which Enum.GetValues returns the file types.
        /// </summary>
        public static List<ExporterPreset> CreateDefaultPresets()
        {
            var defaultPresets = new List<ExporterPreset>();

            foreach (ExporterFileType type in Enum.GetValues(typeof(ExporterFileType)))
            {
                // Every file type needs its own factory case. A file type with no case reaches the
                // discard arm and throws, which fails the whole list.
                var preset = type switch
                {
                    ExporterFileType.MP4 => CreateMP4DefaultPreset(),
                    ExporterFileType.GIF => CreateGIFDefaultPreset(),
                    ExporterFileType.M4A => CreateM4ADefaultPreset(),
                    ExporterFileType.MP4SmartPlayer => CreateMP4SmartplayerDefaultPreset(),
                    ExporterFileType.WebM => CreateWebMDefaultPreset(),
                    _ => throw new NotImplementedException()
                };
                defaultPresets.Add(preset);
            }
            return defaultPresets;
        }


        /// <summary>
        /// The MP4 default holds four settings: dimensions, MP4 encoding, audio and captions.
        /// </summary>
        private static ExporterPreset CreateMP4DefaultPreset()
        {
            return new ExporterPreset
            {
                Type = ExporterFileType.MP4,
                IsDefault = true,
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Exporter_Default_Preset_MP4,
                TypeSettings = new List<ExporterSettingsData>
                {
                    new ExporterDimensionData(),
                    new ExporterMP4EncodingData(),
                    new ExporterAudioData(),
                    new ExporterCaptionsData()
                }
            };
        }

        /// <summary>
        /// The GIF default has no audio settings, only dimensions, GIF encoding and captions.
        /// </summary>
        private static ExporterPreset CreateGIFDefaultPreset()
        {
            return new ExporterPreset
            {
                Type = ExporterFileType.GIF,
                IsDefault = true,
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Exporter_Default_Preset_GIF,
                TypeSettings = new List<ExporterSettingsData>
                {
                    new ExporterDimensionData(),
                    new ExporterGIFEncodingData(),
                    new ExporterCaptionsData()
                }
            };
        }

        /// <summary>
        /// The M4A default is audio only, so its single settings entry is the audio data.
        /// </summary>
        private static ExporterPreset CreateM4ADefaultPreset()
        {
            return new ExporterPreset
            {
                Type = ExporterFileType.M4A,
                IsDefault = true,
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Exporter_Default_Preset_M4A,
                TypeSettings = new List<ExporterSettingsData>
                {
                    new ExporterAudioData()
                }
            };
        }

        /// <summary>
        /// The SmartPlayer default holds the MP4 settings without captions, followed by player
        /// data, SCORM data and player options. This is the same order in which CreatePresetFrom
        /// appends the options and SCORM data after a SmartPlayer settings item.
        /// </summary>
        private static ExporterPreset CreateMP4SmartplayerDefaultPreset()
        {
            return new ExporterPreset
            {
                Type = ExporterFileType.MP4SmartPlayer,
                IsDefault = true,
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Exporter_Default_Preset_MP4Smartplayer,
                TypeSettings = new List<ExporterSettingsData>
                {
                    new ExporterDimensionData(),
                    new ExporterMP4EncodingData(),
                    new ExporterAudioData(),
                    new ExporterSmartPlayerData(),
                    new WPFCommonFiles.Exporter.SCORM.SCORMData(),
                    new WPFCommonFiles.Exporter.SmartPlayer.ExporterSmartPlayerOptionsData()
                }
            };
        }

        /// <summary>
        /// The WebM default has the same shape as the MP4 default, but uses WebM encoding settings.
        /// </summary>
        private static ExporterPreset CreateWebMDefaultPreset()
        {
            return new ExporterPreset
            {
                Type = ExporterFileType.WebM,
                IsDefault = true,
                DisplayName = WPFElementsRes.Properties.Resources.IDS_Exporter_Default_Preset_WebM,
                TypeSettings = new List<ExporterSettingsData>
                {
                    new ExporterDimensionData(),
                    new ExporterWebMEncodingData(),
                    new ExporterAudioData(),
                    new ExporterCaptionsData()
                }
            };
        }

        /// <summary>
        /// A user preset gets an empty string, because only default presets have a saved name here.
        /// For example, a default preset of type MP4 yields "*MP4".
        /// </summary>
        public static string GetDefaultPresetName(ExporterPreset preset)
        {
            if (!preset.IsDefault)
            {
                return string.Empty;
            }
            return preset.Type switch
            {
                ExporterFileType.MP4 => MP4DefaultPresetSavedName,
                ExporterFileType.GIF => GIFDefaultPresetSavedName,
                ExporterFileType.M4A => M4ADefaultPresetSavedName,
                ExporterFileType.MP4SmartPlayer => SmartPlayerDefaultPresetSavedName,
                ExporterFileType.WebM => WebMDefaultPresetSavedName,
                _ => throw new NotImplementedException()
            };
        }
    }
}
