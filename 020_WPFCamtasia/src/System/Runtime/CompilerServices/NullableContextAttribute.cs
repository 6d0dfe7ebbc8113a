#pragma warning disable

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates the default nullability of reference types within the attributed entity.
    /// </summary>
    /// <remarks>
    /// Applies to all reference type occurrences within the attributed type or method, unless overridden by a
    /// <see cref="NullableAttribute" />.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    [Microsoft.CodeAnalysis.Embedded]
    internal sealed class NullableContextAttribute : Attribute
    {
        /// <summary>Flag specifying metadata related to nullable reference types.</summary>
        public readonly byte Flag;

        /// <summary>Constructs an instance of the attribute with a manually-specified byte value.</summary>
        public NullableContextAttribute(byte value)
        {
            // One byte gives the default nullability for every reference type in the attributed
            // scope without its own NullableAttribute.
            Flag = value;
        }
    }
}
