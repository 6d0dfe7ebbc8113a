using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WPFCommonFiles.FileAccessor;

namespace WPFCommonFiles.Templates;

/// <summary>
/// What a template's info file holds: its id (the name of its folder), the info format version,
/// its display name and when it was made.
/// </summary>
public class TemplateSerializationData : IVersioned
{
    public TemplateSerializationData(Guid id, Version version, string name, DateTime createdDate)
    {
        Id = id;
        Version = version;
        Name = name;
        CreatedDate = createdDate;
    }

    public Guid Id { get; set; }

    [JsonConverter(typeof(VersionConverter))]
    public Version Version { get; set; }

    public string Name { get; set; }

    public DateTime CreatedDate { get; set; }
}
