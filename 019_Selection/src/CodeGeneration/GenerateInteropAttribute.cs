using System;

namespace CodeGeneration;

/// <summary>
/// Marks an interface for the interop code generator, naming which wrappers it generates and how
/// strings cross to native code. At run time it carries no behaviour.
/// </summary>
[AttributeUsage(AttributeTargets.Interface, Inherited = false)]
public sealed class GenerateInteropAttribute : Attribute
{
    public GenerateInteropAttribute(GenerateWrappers wrappers, StringType stringType)
    {
        Wrappers = wrappers;
        StringType = stringType;
    }

    public GenerateWrappers Wrappers { get; }

    public StringType StringType { get; }
}
