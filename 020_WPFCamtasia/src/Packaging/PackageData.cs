/*
 * Package metadata whose Version always equals PackagingDefines.Version. Json.NET writes it as a
 * version string and requires it to be present.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WPFCommonFiles.FileAccessor;

namespace WPFCamtasia.Packaging
{
    [ExcludeFromCodeCoverage]
    public class PackageData : IVersioned
    {
        [JsonProperty(Required = Required.Always)]
        [JsonConverter(typeof(VersionConverter))]
        public System.Version Version => PackagingDefines.Version;
    }
}
