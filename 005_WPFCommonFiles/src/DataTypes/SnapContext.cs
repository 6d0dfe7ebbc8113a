using System;
using System.Linq;
using InteropDependencies;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Struct to provide context on which object is snapping 
    /// </summary>
    public struct SnapContext
    {
        /// <summary>
        /// Times are 64-bit so long timelines do not overflow; Offset is relative to the snap
        /// point.
        /// </summary>
        public Int64 GlobalTime { get; set; }  // global start time that will be snapped
        public Int64 Offset { get; set; }      // offset from the snap-point
        public ObjectId MediaId { get; set; }  // media object being dragged
        public ObjectId TrackId { get; set; }  // track object being dragged to
        public ObjectId KeyframeId { get; set; }  // keyframe object being dragged
        
    } // SnapContext
}
