/*
 * Root object of a JSON shortcuts document: an optional ID, a required version written as a
 * version string, and the required list of shortcut entries.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts;
public class ShortcutsRoot : IVersioned
{
	public Guid ID { get; set; }
	/// <summary>
	/// Json.NET omits ID from the output when it is Guid.Empty.
	/// </summary>
	public bool ShouldSerializeID() => ID != Guid.Empty;

	[JsonProperty(Required = Required.Always)]
	[JsonConverter(typeof(VersionConverter))]		// serializes (writes) the Version as "1.2.0" because of custom converter
	public Version Version { get; set; }       

	[JsonProperty(Required = Required.Always)]
	public IEnumerable<ShortcutDataEntry> Shortcuts { get; set; }
}
