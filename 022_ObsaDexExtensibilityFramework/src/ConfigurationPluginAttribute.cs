using System;

namespace ObsaDex.ExtensibilityFramework
{
    /// <summary>
    /// Marks a host class that the extensibility framework's configuration may stand in for; it
    /// carries no values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ConfigurationPluginAttribute : Attribute
    {
    }
}
