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

        /// <summary> Gets the type.</summary>
        public EffectType Type { get; }

        /// <summary> Gets the display name.</summary>
        public string DisplayName { get; }

        /// <summary> Gets the file path.</summary>
        public string FilePath { get; }
    }
}
