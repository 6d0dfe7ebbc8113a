/*
 * Holds one keyboard shortcut binding as a JSON-serialisable record: a command ID, a key and its
 * modifier keys. Json.NET rejects input that lacks any of the three properties, and writes and
 * reads each enum as its name rather than its number.
 */
using System.Diagnostics;
using System.Windows.Input;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WPFCommonFiles.Shortcuts
{
    [DebuggerDisplay("Shortcut: {" + nameof(ID) + "}; Key = {" + nameof(Key) + "}; Modifier = {" + nameof(Modifiers) + "}")]
    public class ShortcutDataEntry
    {
        [JsonProperty(Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ShortcutCommandID ID { get; set; }

        [JsonProperty(Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Key Key { get; set; }

        [JsonProperty(Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ModifierKeys Modifiers { get; set; }

        public ShortcutDataEntry()
        {
            
        }

        /// <summary>
        /// Copies all three values from an existing entry, so later edits to either object do not
        /// affect the other; a null entry throws a NullReferenceException on the first read.
        /// </summary>
        public ShortcutDataEntry(ShortcutDataEntry entry)
        {
            ID = entry.ID;
            Key = entry.Key;
            Modifiers = entry.Modifiers;
        }
    }
}
