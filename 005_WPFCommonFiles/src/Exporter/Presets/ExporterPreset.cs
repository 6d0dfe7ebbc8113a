/*
 * Holds one export preset: its file type, its format version and its list of settings objects, all
 * three of which must be present in the JSON. IsDefault and DisplayName are not serialized, so
 * whoever loads a preset has to set them. Validation and repair are passed on to each settings
 * object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using WPFCommonFiles.FileAccessor;

namespace WPFCommonFiles.Exporter.Presets
{
    public class ExporterPreset : IVersioned
    {
        [JsonIgnore]
        public bool IsDefault { get; set; }
        /// <summary>
        /// Display names are not stored in the file. The presets service sets a user preset's name
        /// from its file name after loading it.
        /// </summary>
        [JsonIgnore]
        public string DisplayName { get; set; }
        [JsonProperty(Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ExporterFileType Type { get; set; }
        /// <summary>
        /// A newly built preset carries the current preset version, so that version is the one
        /// written when the preset is saved.
        /// </summary>
        [JsonProperty(Required = Required.Always)]
        [JsonConverter(typeof(VersionConverter))]
        public Version Version { get; set; } = ExporterDefines.ExporterPresetVersion;
        [JsonProperty(Required = Required.Always)]
        public IEnumerable<ExporterSettingsData> TypeSettings { get; set; }

        public override string ToString() => DisplayName;

        /// <summary>
        /// Stops at the first invalid settings object. An empty settings list counts as valid.
        /// </summary>
        public bool IsValid()
        {
            foreach (var settings in TypeSettings)
            {
                if (!settings.IsValid())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike IsValid, this visits every settings object and lets each one repair itself.
        /// </summary>
        public void FixWithDefaultValueIfInvalid()
        {
            foreach (var settings in TypeSettings)
            {
                settings.FixWithDefaultValueIfInvalid();
            }
        }
    }
}
