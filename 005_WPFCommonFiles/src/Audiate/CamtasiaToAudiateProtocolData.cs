using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using WPFCommonFiles.FileAccessor;

namespace WPFCommonFiles.Audiate
{
    /// <summary>
    /// <para>Used to describe a data structure to go between camtasia and audiate. With the original integration, this was used in a few ways:</para>
    /// <list type="number">
    /// <item>
    /// <term>Passing in arguments to a launcher process meant to hold data before it is opened</term>
    /// <description>Since Audiate doesn't have in application opening of raw data, this would later need to be updated to
    /// include pathways to the data that would need to then be opened up by the Audiate application.
    /// </description>
    /// </item>
    /// <item>
    /// <term>Passing in arguments to a process designed to return some set of data to camtasia</term>
    /// <description>No additional data for Audiate necessary, other than maybe a return status.</description>
    /// </item>
    /// <item>
    /// <term>Passing in arguments to an Audiate process on the command line.</term>
    /// <description>Audiate arguments are really only used in two ways at the time of documentation: showing the
    /// drag and drop pane, and handling pathways into media that needs to be opened by the Audiate app. The other cases are
    /// valid, but are not handled by the system at the time of documentation.</description>
    ///
    /// </item>
    /// </list>
    /// </summary>
    public class CamtasiaToAudiateProtocolData : IVersioned
    {
        /// <summary>
        /// Required.Always makes deserialization throw when any of these fields is missing or null.
        /// The string defaults keep a new instance serializable.
        /// </summary>
        [JsonProperty( Required = Required.Always, NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
        [JsonConverter( typeof( VersionConverter ) )]
        public Version Version { get; set; } = new Version( 1, 1, 0 );

        [JsonProperty( Required = Required.Always, NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
        public string FilePath { get; set; } = string.Empty;

        // NOTE: The default serializer doesn't support defaults on a constructor, so just making sure defaults are preserved. Might be an option here: https://stackoverflow.com/questions/6172250/non-public-properties-with-json-net
        [JsonProperty( Required = Required.Always, NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
        public string SourceMediaType { get; set; } = string.Empty;

        [JsonProperty( Required = Required.Always, NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
        public string ProjectPath { get; set; } = string.Empty;

        [JsonProperty( Required = Required.Always, NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
        public string SessionID { get; set; } = string.Empty;

#pragma warning disable IDE1006 // Part of integration definition, so must be consistent
        /// <summary>
        /// The field may be absent on read, leaving false, but an explicit null throws.
        /// </summary>
        [JsonProperty( Required = Required.DisallowNull, NamingStrategyType = typeof( CamelCaseNamingStrategy ) )]
        public bool ContinuousEditing { get; set; }

        /// <summary>
        /// Json.NET calls this by naming convention, so continuousEditing is written only for
        /// Version 1.1.0 or later. A 1.0.0 message omits the field.
        /// </summary>
        public bool ShouldSerializeContinuousEditing() => Version >= new Version( 1, 1, 0 );
    }
#pragma warning restore IDE1006
}
