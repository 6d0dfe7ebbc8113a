/*
 * Quick properties entry for audio: a label, linked object ids, an audio file path and an online
 * flag, with Label and LinkedObjectIds held on the base class. Its own properties have private
 * setters, and unlike the other quick property types it sets no theme mappings.
 */
using System.Collections.Generic;
using System.Diagnostics;
using InteropDependencies;
using InteropDependencies.QuickProperties;

namespace WPFCommonFiles.DataTypes
{
    [DebuggerDisplay("QuickPropertiesAudioProperty Label: {Label}; Audio filepath: {" + nameof(Filepath) + "}")]
    public class QuickPropertiesAudioProperty : BaseQuickProperty
    {
        public string Filepath { get; private set; }
        public bool Online { get; private set; }
        public QuickPropertiesAudioProperty(string label, IEnumerable<ObjectId> linkedObjectIds, string filepath, bool online)
        {
            Label = label;
            LinkedObjectIds = linkedObjectIds;
            Filepath = filepath;
            Online = online;
        }
    }
}
