using System;

namespace WPFCommonViewModel.Annotations
{
    /// <summary>
    /// Marks a constructor parameter that the dependency-injection container supplies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InjectedAttribute : Attribute
    {
    }
}
