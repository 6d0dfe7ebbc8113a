/*
 * Declares an empty, sealed, internal attribute type that carries no data.
 */
namespace Microsoft.CodeAnalysis
{
    using System;

    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
