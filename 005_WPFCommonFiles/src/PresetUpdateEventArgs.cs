using System;
namespace WPFCommonFiles
{
    /// <summary>
    /// Create, rename or delete of a preset; UpdatedName matters only when the update is a rename.
    /// </summary>
    public class PresetUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Type of update
        /// </summary>
        public EventUpdateType Type { get; set; }

        /// <summary>
        /// The name of the preset
        /// </summary>
        public string PresetName { get; set; }

        /// <summary>
        /// The updated name of the preset
        /// </summary>
        public string UpdatedName { get; set; }
    }
}
