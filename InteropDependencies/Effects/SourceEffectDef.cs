using System;
using System.Collections.Generic;
using InteropDependencies.Model;

namespace InteropDependencies.Effects
{
    /// <summary>
    /// An effect that comes from a source file (a shader or plug-in file) rather than from the
    /// engine's built-in effects, with its current parameters. Two definitions name the same effect
    /// when model name and source file match; the parameter values do not take part.
    /// </summary>
    public class SourceEffectDef : IEquatable<SourceEffectDef>
    {
        public SourceEffectDef(string modelName, string sourceFilePath, IEnumerable<DynamicProperty> properties)
        {
            ModelName = modelName;
            SourceFilePath = sourceFilePath;
            Properties = properties ?? Array.Empty<DynamicProperty>();
        }

        public string ModelName { get; }

        public string SourceFilePath { get; }

        public IEnumerable<DynamicProperty> Properties { get; }

        public bool Equals(SourceEffectDef other)
        {
            return other is not null
                && string.Equals(ModelName, other.ModelName, StringComparison.Ordinal)
                && string.Equals(SourceFilePath, other.SourceFilePath, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SourceEffectDef);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(ModelName, SourceFilePath?.ToUpperInvariant());
        }

        public override string ToString()
        {
            return ModelName;
        }
    }
}
