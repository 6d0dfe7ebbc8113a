/*
 * Declares an internal, sealed attribute with no state, usable only as a marker.
 */
namespace Microsoft.CodeAnalysis
{
    using System;

    internal sealed class EmbeddedAttribute : Attribute
    {
        public EmbeddedAttribute()
        { }
    }
}
