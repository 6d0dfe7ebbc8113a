/*
 * Defines an internal, sealed marker attribute whose only constructor takes no arguments.
 */
namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute : Attribute
    {
        public IsReadOnlyAttribute()
        { }
    }
}
