#pragma warning disable

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates that the attributed entity has its nullable reference type declarations encoded.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    [Microsoft.CodeAnalysis.Embedded]
    internal sealed class NullableAttribute : Attribute
    {
        /// <summary>Flags specifying metadata related to nullable reference types.</summary>
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Creates a new instance of the <see cref="NullableAttribute" /> class representing a byte value.
        /// </summary>
        /// <param name="value">A byte representing the nullability annotation.</param>
        public NullableAttribute(byte value)
        {
            // A single value is stored as a one-element array, so readers always see the array
            // form.
            NullableFlags = new byte[] { value };
        }

        /// <summary>
        /// Creates a new instance of the <see cref="NullableAttribute" /> class representing an array of bytes.
        /// </summary>
        /// <param name="value">An array of bytes representing the nullability annotations for a single item or a type graph.</param>
        public NullableAttribute(byte[] value)
        {
            // The array is stored as passed, so later changes by the caller show through this
            // field.
            NullableFlags = value;
        }
    }
}
