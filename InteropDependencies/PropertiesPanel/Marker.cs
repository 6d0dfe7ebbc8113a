namespace InteropDependencies.PropertiesPanel
{
    /// <summary>
    /// A marker as the properties panel lists it: on the timeline (no media) or on a media.
    /// </summary>
    public class Marker
    {
        public ObjectId MarkerId { get; set; }

        /// <summary>
        /// The media the marker belongs to; the null handle for a timeline marker.
        /// </summary>
        public ObjectId MediaId { get; set; }

        public string MarkerName { get; set; }

        /// <summary>
        /// The marker's persistent identifier, which quizzes and hotspots store to jump to it.
        /// </summary>
        public string MarkerIdentifier { get; set; }

        /// <summary>
        /// The name, as marker lists show it.
        /// </summary>
        public override string ToString()
        {
            return MarkerName;
        }
    }
}
