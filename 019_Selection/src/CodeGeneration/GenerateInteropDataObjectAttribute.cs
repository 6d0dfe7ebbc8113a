using System;

namespace CodeGeneration;

/// <summary>
/// Marks a type that is passed to and from native code as generated interop data. The interop code generator reads it; at run time it carries no behaviour.
/// </summary>
[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = false)]
public sealed class GenerateInteropDataObjectAttribute : Attribute
{
}
