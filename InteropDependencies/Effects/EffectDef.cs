using System;

namespace InteropDependencies.Effects
{
    /// <summary>
    /// Describes an effect the engine provides: its model name (the engine's key for the effect) and its
    /// category. Two definitions with the same model name and category are equal.
    /// </summary>
    public class EffectDef : IEquatable<EffectDef>
    {
        public EffectDef(string modelName, string category)
        {
            ModelName = modelName;
            Category = category;
        }

        /// <summary>
        /// The engine's name of the effect, e.g. "DropShadow".
        /// </summary>
        public string ModelName { get; }

        /// <summary>
        /// The category key of the effect, e.g. "categoryVisualEffects".
        /// </summary>
        public string Category { get; }

        public bool Equals(EffectDef other)
        {
            return other is not null && ModelName == other.ModelName && Category == other.Category;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as EffectDef);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ModelName, Category);
        }

        public override string ToString()
        {
            return ModelName;
        }
    }
}
