/*
 * Collects track IDs and media IDs in two separate lists. Clear empties both lists, and Any
 * returns true when either list holds at least one ID.
 */
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;

namespace WPFCommonFiles.DataTypes
{
    public class CreatedObjectIds
    {
        public List<ObjectId> TrackIds { get; set; } = new List<ObjectId>();
        public List<ObjectId> MediaIds { get; set; } = new List<ObjectId>();

        public void Clear()
        {
            TrackIds.Clear();
            MediaIds.Clear();
        }

        public bool Any()
        {
            return TrackIds.Any() || MediaIds.Any();
        }
    }
}
