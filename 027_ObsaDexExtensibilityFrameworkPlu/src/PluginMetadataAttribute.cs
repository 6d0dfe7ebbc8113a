/*
 * Marks a plugin class with an identifier and .NET version, which MEF exports as part metadata.
 */
using System;
using System.ComponentModel.Composition;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginMetadataAttribute : Attribute, IPluginMetadata
    {
        /// <summary>
        /// The .NET version defaults to "4.6" when omitted.
        /// </summary>
        public PluginMetadataAttribute(string pluginId, string dotNetVersion = "4.6")
        {
            PluginId = pluginId;
            DotNetVersion = dotNetVersion;
        }

        public string PluginId { get; }
        public string DotNetVersion { get; }
    }
}
