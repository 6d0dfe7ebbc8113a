// Stand-in for the native engine's presets made from the properties panel (part of the properties gate,
// PropertiesPanel.cs): the selected media's effect of a model, or the selected callout, is saved with the
// values the gate keeps for it, in the stand-in's preset file (PresetFiles.cs), in the program folder the
// tool panels read user presets from (an effect in a folder of its name, by its category; a callout in the
// user callouts folder), and reported through the editor interop's EffectPresetCreated or
// AnnotationPresetCreated, so the preset appears in its tool (a callout's again at the next start, which
// reads its type from the file, PresetFiles.cs). A name already taken is numbered. No preset is
// made of an effect that makes none (PresetFiles.cs) or of a callout of another type than the blur,
// highlight, spotlight, pixelate, sketch motion, keystroke and remix callouts (a remix one is reported as a
// callout with a shadow).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies.Effects;
using WPFCommonFiles;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.RenderLibInterfaces;
using CalloutType = InteropDependencies.Annotations.CalloutType;

namespace Editor
{
    public partial class PropertiesPanel
    {
        internal static readonly Dictionary<string, CalloutType> PresetCalloutTypes = new Dictionary<string, CalloutType>
        {
            [CalloutDef.typeBlur] = CalloutType.Blur, [CalloutDef.typeHighlighter] = CalloutType.Highlighter, [CalloutDef.typeSpotlight] = CalloutType.Spotlight,
            [CalloutDef.typePixelate] = CalloutType.Pixelate, [CalloutDef.typeSVG] = CalloutType.SVG, [CalloutDef.typeKey] = CalloutType.Key,
            [CalloutDef.typeRemix] = CalloutType.MotionWithShadow
        };

        /// <summary>
        /// The program folders the presets are saved in; set by the engine.
        /// </summary>
        public ProgramInfoGate ProgramInfoGate { get; init; }

        public event EventHandler<EffectPresetCreatedEventArgs> EffectPresetCreated;

        public event EventHandler<AnnotationPresetCreatedEventArgs> AnnotationPresetCreated;

        public void MakeEffectPreset(string effectModelName, string displayName)
        {
            var effect = Selected.SelectMany(mediaId => Of(mediaId).Effects).FirstOrDefault(e => e.ModelName == effectModelName);
            if (effect == null || !PresetFile.IsPresetable(effect))
                return;
            var filePath = Path.Combine(FreeName(UserPresetsFolder(effect), displayName, string.Empty), "effect.json");
            PresetFile.Write(filePath, effect.ModelName, displayName, Shown.Values.Where(v => v.Key.StartsWith(effect.ModelName + "/"))
                .Select(v => KeyValuePair.Create(v.Key.Substring(effect.ModelName.Length + 1), v.Value)));
            EffectPresetCreated?.Invoke(this, new EffectPresetCreatedEventArgs { EffectDef = effect, EffectType = TypeOf(effect), DisplayName = displayName, EffectFilePath = filePath });
        }

        /// <summary>
        /// The selected callout is saved under the name given (a dynamic caption's), else under its file's name.
        /// </summary>
        public void MakeAnnotationPreset(string annotationPresetName)
        {
            var callout = Selected.Where(Callouts.ContainsKey).Select(mediaId => (Id: mediaId, Callout: Callouts[mediaId])).FirstOrDefault();
            if (callout.Callout.Type == null || !PresetCalloutTypes.TryGetValue(callout.Callout.Type, out var type))
                return;
            var media = Of(callout.Id);
            var filePath = FreeName(ProgramInfoGate.GetFolderForUserCallouts(),
                string.IsNullOrEmpty(annotationPresetName) ? Path.GetFileNameWithoutExtension(callout.Callout.File) : annotationPresetName, Path.GetExtension(callout.Callout.File));
            ConfigFile.Write(filePath, new System.Text.Json.Nodes.JsonObject
            {
                ["Type"] = callout.Callout.Type, ["File"] = Path.GetFileName(callout.Callout.File),
                ["Values"] = PresetFile.Values(media.Doubles.Select(v => KeyValuePair.Create(v.Key.ToString(), (object)v.Value))
                    .Concat(media.Strings.Select(v => KeyValuePair.Create(v.Key.ToString(), (object)v.Value))).Concat(media.Values))
            });
            AnnotationPresetCreated?.Invoke(this, new AnnotationPresetCreatedEventArgs { AnnotationPath = filePath, Type = type });
        }

        private string UserPresetsFolder(EffectDef effect) => effect.Category switch
        {
            "categoryAudioEffects" => ProgramInfoGate.GetFolderForUserAudioEffects(),
            "categoryCursorEffects" => ProgramInfoGate.GetFolderForUserCursorEffects(),
            "categoryClickEffects" when EffectHelper.IsLeftCursorClickEffect(effect.ModelName) => ProgramInfoGate.GetFolderForUserLeftClickCursorEffects(),
            "categoryClickEffects" => ProgramInfoGate.GetFolderForUserRightClickCursorEffects(),
            "categoryBehaviors" => ProgramInfoGate.GetFolderForUserBehaviorEffects(),
            _ => ProgramInfoGate.GetFolderForUserVisualEffects()
        };

        // The path of the name in the folder, numbered where the name is taken.
        private static string FreeName(string folder, string name, string extension)
        {
            var path = Path.Combine(folder, name + extension);
            for (var i = 2; Path.Exists(path); i++)
                path = Path.Combine(folder, name + " " + i + extension);
            return path;
        }
    }
}
