using System;

namespace CodeGeneration;

/// <summary>
/// Marks an interface that managed code implements and the native side calls through a generated controller. The interop code generator reads it; at run time it carries no behaviour.
/// </summary>
[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = false)]
public sealed class GenerateInteropControllerAttribute : Attribute
{
}
