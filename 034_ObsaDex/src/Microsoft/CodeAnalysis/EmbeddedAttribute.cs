/*
 * Declares an empty, sealed attribute type visible only within this assembly.
 */
namespace Microsoft.CodeAnalysis
{
    using System;

    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
