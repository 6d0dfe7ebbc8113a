using InteropDependencies.Effects;

namespace WPFCommonFiles.Effects
{
    /// <summary> The effect data.</summary>
    public class EffectData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EffectData"/> class. 
        /// The effect data constructor.
        /// </summary>
        /// <param name="type">The type of the effect.</param>
        /// <param name="displayName">The display name.</param>
        /// <param name="filePath"> The file path.</param>
        public EffectData(EffectType type, string displayName, string filePath)
        {
            Type = type;
            DisplayName = displayName;
            FilePath = filePath;
        }

        /// <summary>
        /// The form the engine reports a loaded effect in: its definition, and whether it can be
        /// saved as a preset and is supported here.
        /// </summary>
        public EffectData(EffectDef effectDef, string displayName, string filePath, bool isPresetable, bool isSupported)
        {
            EffectDef = effectDef;
            DisplayName = displayName;
            FilePath = filePath;
            IsPresetable = isPresetable;
            IsSupported = isSupported;
        }

        public EffectDef EffectDef { get; }

        public bool IsPresetable { get; }

        public bool IsSupported { get; }

        public string FileName => System.IO.Path.GetFileName(FilePath);

        /// <summary> Gets the type.</summary>
        public EffectType Type { get; }

        /// <summary> Gets the display name.</summary>
        public string DisplayName { get; }

        /// <summary> Gets the file path.</summary>
        public string FilePath { get; }
    }
}
