// Stand-in for the native engine's preset files: the effect, filter and dynamic caption style files that the
// tool panels list (one file per preset folder, written by the editor's default generators through the editor
// interop, or saved from the properties panel as a user preset, PropertiesPanelPresets.cs). The engine's own
// format is not had: the stand-in writes a small JSON object of its own (the effect's model name, category and
// display name, and a preset's values as text) and reads it back as the editor's EffectData, with the model's
// definition from the editor's default effect collections; a model it does not know, or a file it cannot read,
// is unsupported, and the clip speed, hotspot and cursor path make no presets. A preset's values are read back
// as numbers or flags where they read as such. A filter's file names the colour LUT effect. The editor interop's
// preset events are the properties gate's, which saves the presets; a callout preset's type is read back from
// its file's "Type" (PropertiesPanelPresets.cs), and a file that is no callout preset has none.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using InteropDependencies.Effects;
using WPFCommonFiles;
using WPFCommonFiles.Effects;

namespace Editor
{
    /// <summary>
    /// The stand-in's preset file, written and read.
    /// </summary>
    public static class PresetFile
    {
        // The effects the engine makes defaults of, which it knows.
        private static readonly EffectDef[] Effects = EffectCollections.DefaultVisualEffects.Concat(EffectCollections.DefaultAudioEffects)
            .Concat(EffectCollections.DefaultCursorEffects).Concat(EffectCollections.DefaultLeftClickCursorEffects).Concat(EffectCollections.DefaultRightClickCursorEffects)
            .Concat(EffectCollections.DefaultBehaviorEffects).Concat(EffectCollections.DefaultDynamicCaptions).Distinct().ToArray();

        private static readonly EffectDef[] NoPresets = { EffectCollections.ClipSpeedDef, EffectCollections.HotSpotDef, EffectCollections.CursorPathDef };

        /// <summary>
        /// The effect of the model, as the engine knows it; none for a model it does not know.
        /// </summary>
        public static EffectDef Find(string modelName) => Effects.FirstOrDefault(e => e.ModelName == modelName);

        public static bool IsPresetable(EffectDef effect) => Effects.Contains(effect) && !NoPresets.Contains(effect);

        /// <summary>
        /// Writes the preset of the given model (its category as the engine knows it) and values.
        /// </summary>
        public static void Write(string filePath, string modelName, string displayName, IEnumerable<KeyValuePair<string, object>> values = null) =>
            ConfigFile.Write(filePath, new JsonObject
            {
                ["ModelName"] = modelName, ["Category"] = Find(modelName)?.Category, ["DisplayName"] = displayName, ["Values"] = Values(values ?? [])
            });

        /// <summary>
        /// Values as text, by name.
        /// </summary>
        public static JsonObject Values(IEnumerable<KeyValuePair<string, object>> values) =>
            new JsonObject(values.Select(v => KeyValuePair.Create(v.Key, (JsonNode)Convert.ToString(v.Value, CultureInfo.InvariantCulture))));

        /// <summary>
        /// The values a preset keeps, by name, each a number or a flag where it reads as one.
        /// </summary>
        public static IEnumerable<(string Name, object Value)> ReadValues(string filePath) =>
            (ConfigFile.Read(filePath)["Values"] as JsonObject ?? new JsonObject()).Select(v => (v.Key, (string)v.Value switch
            {
                var text when double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) => (object)number,
                var text when bool.TryParse(text, out var flag) => flag,
                var text => text
            })).ToList();

        public static EffectData Read(string filePath)
        {
            var file = ConfigFile.Read(filePath);
            var effect = Effects.FirstOrDefault(e => e.ModelName == (string)file["ModelName"] && e.Category == (string)file["Category"]);
            return new EffectData(effect ?? EffectCollections.UnknownEffect, (string)file["DisplayName"], filePath, effect != null && IsPresetable(effect), effect != null);
        }
    }

    public partial class EditorEngine
    {
        public void MakeDefaultEffect(string filePath, string modelName, string displayName) => PresetFile.Write(filePath, modelName, displayName);

        public void MakeDefaultFilter(string filePath, string modelName, string displayName) => PresetFile.Write(filePath, EffectCollections.ColorLUTDef.ModelName, displayName);

        public void MakeDefaultDynamicCaption(string filePath, string modelName, string displayName) => PresetFile.Write(filePath, modelName, displayName);

        public EffectData GetEffectDataFromEffectFilePath(string effectFilePath) => PresetFile.Read(effectFilePath);

        public EffectData GetEffectDataFromDynamicCaptionFilePath(string dynamicCaptionFilePath) => PresetFile.Read(dynamicCaptionFilePath);

        public InteropDependencies.Annotations.CalloutType GetAnnotationTypeFromPath(string filePath) =>
            PropertiesPanel.PresetCalloutTypes.GetValueOrDefault(ConfigFile.Read(filePath)["Type"]?.ToString() ?? string.Empty, InteropDependencies.Annotations.CalloutType.None);

        /// <summary>
        /// The properties gate saves the presets and reports them to the editor interop's subscribers.
        /// </summary>
        public event EventHandler<EffectPresetCreatedEventArgs> EffectPresetCreated
        {
            add => PropertiesPanel.EffectPresetCreated += value;
            remove => PropertiesPanel.EffectPresetCreated -= value;
        }

        public event EventHandler<AnnotationPresetCreatedEventArgs> AnnotationPresetCreated
        {
            add => PropertiesPanel.AnnotationPresetCreated += value;
            remove => PropertiesPanel.AnnotationPresetCreated -= value;
        }
    }
}
