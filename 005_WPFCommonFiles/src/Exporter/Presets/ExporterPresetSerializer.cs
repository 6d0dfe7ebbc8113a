/*
 * Converts presets to and from indented JSON. TypeNameHandling.Auto writes a type name for each
 * settings item whose runtime class differs from its declared settings base type. A known-types
 * binder is given every settings class that can appear in a preset.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WPFCommonFiles.Exporter.SCORM;
using WPFCommonFiles.Exporter.SmartPlayer;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Extensions;

namespace WPFCommonFiles.Exporter.Presets
{
    public class ExporterPresetSerializer : ISerializer<ExporterPreset>
    {
        /// <summary>
        /// Serialize and Deserialize use identical settings, so the type names written on save
        /// match what the binder accepts on load.
        /// </summary>
        public string Serialize(ExporterPreset dataObject)
        {
            return JsonConvert.SerializeObject(dataObject, CreateExporterPresetJsonSerializerSettings());
        }

        public ExporterPreset Deserialize(string jsonData)
        {
            return JsonConvert.DeserializeObject<ExporterPreset>(jsonData, CreateExporterPresetJsonSerializerSettings());
        }

        /// <summary>
        /// A new binder and settings object is built on every call, so nothing is shared between
        /// calls.
        /// </summary>
        private JsonSerializerSettings CreateExporterPresetJsonSerializerSettings()
        {
            // The list covers the settings classes used by the default presets and by
            // CreatePresetFrom, so a new settings class would need to be added here too.
            var typesToAdd = new System.Collections.Generic.List<System.Type>
            {
                typeof(ExporterDimensionData),
                typeof(ExporterMP4EncodingData),
                typeof(ExporterAudioData),
                typeof(ExporterGIFEncodingData),
                typeof(ExporterWebMEncodingData),
                typeof(ExporterCaptionsData),
                typeof(ExporterSmartPlayerData),
                typeof(ExporterSmartPlayerOptionsData),
                typeof(SCORMData)
            };

            var binder = new KnownTypesBinder();
            binder.KnownTypes.AddRange(typesToAdd);

            return new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                TypeNameHandling = TypeNameHandling.Auto,
                SerializationBinder = binder
            };
        }
    }
}
