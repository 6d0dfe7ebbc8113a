using System;
using InteropDependencies;
using InteropDependencies.Effects;
namespace WPFCommonFiles
{
    /// <summary>
    /// Holds Information about an Effect Preset Created Event
    /// </summary>
    public class EffectPresetCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// Type, file and display name of an effect just saved as a preset.
        /// </summary>
        public EffectType EffectType { get; set; }
        public string EffectFilePath { get; set; }
        public string DisplayName { get; set; }
        public EffectDef EffectDef { get; set; }
    }
}
