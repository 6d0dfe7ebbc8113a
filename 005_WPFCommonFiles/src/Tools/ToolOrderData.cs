/*
 * The tool order and its format version as stored in JSON. The defaults come from
 * ToolOrderDefines, so a new instance is already a usable default. Required.Always makes
 * deserialization fail when either key is missing, and VersionConverter stores the version as a
 * string.
 */
using WPFCommonFiles.FileAccessor;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using InteropDependencies;

namespace WPFCommonFiles.Tools
{
  public class ToolOrderData : IToolOrderData, IVersioned
  {
    private const string jsonToolOrderKey = "ToolOrder";

    [JsonProperty(Required = Required.Always)]
    [JsonConverter(typeof(VersionConverter))]
    public Version Version { get; set; } = ToolOrderDefines.Version;

    [JsonProperty(PropertyName = jsonToolOrderKey, Required = Required.Always)]
    public ToolMode[] ToolOrder { get; set; } = ToolOrderDefines.DefaultToolOrder;
  }
}
