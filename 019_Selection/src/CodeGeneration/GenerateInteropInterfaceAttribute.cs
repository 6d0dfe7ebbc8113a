using System;

namespace CodeGeneration;

/// <summary>
/// Marks an interface that the native side implements and managed code calls through a generated wrapper. The interop code generator reads it; at run time it carries no behaviour.
/// </summary>
[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = false)]
public sealed class GenerateInteropInterfaceAttribute : Attribute
{
}
