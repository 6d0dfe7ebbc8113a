#pragma warning disable

namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates the attributed type is to be embedded in consuming assemblies.
    /// </summary>
    [System.AttributeUsage(
        System.AttributeTargets.Class |
        System.AttributeTargets.Interface |
        System.AttributeTargets.Struct |
        System.AttributeTargets.Delegate |
        System.AttributeTargets.Enum,
        Inherited = false)]
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
