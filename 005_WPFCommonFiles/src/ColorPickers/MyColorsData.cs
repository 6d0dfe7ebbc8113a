/*
 * Shape of the saved-colors JSON: a version written as a string through VersionConverter, and the
 * color list; reading fails if either is missing.
 */
namespace WPFCommonFiles.ColorPickers;

using System;
using System.Collections.Generic;
using System.Windows.Media;
using FileAccessor;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

public class MyColorsData : IVersioned
{
    [JsonProperty(Required = Required.Always)]
    [JsonConverter(typeof(VersionConverter))]
    public Version Version { get; set; }

    [JsonProperty(Required = Required.Always)]
    public IEnumerable<Color> MyColors { get; set; }
}
