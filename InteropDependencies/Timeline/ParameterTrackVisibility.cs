namespace InteropDependencies.Timeline
{
    /// <summary>
    /// How much of a media's parameter track (markers, quizzes, transcript words) the timeline shows.
    /// </summary>
    public enum ParameterTrackVisibility
    {
        None,
        Full
    }
}
