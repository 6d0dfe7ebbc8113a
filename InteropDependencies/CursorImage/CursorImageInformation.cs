namespace InteropDependencies.CursorImage
{
    /// <summary>
    /// One cursor image keyframe of a media: its id, times and the cursor file and image path it
    /// shows.
    /// </summary>
    public class CursorImageInformation
    {
        public ObjectId Id { get; set; }

        public long ParameterTime { get; set; }

        public long ParametricTime { get; set; }

        public (string, string) CursorFilenameImagePath { get; set; }
    }
}
