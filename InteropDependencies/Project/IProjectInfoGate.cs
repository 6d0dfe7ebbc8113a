namespace InteropDependencies.Project
{
    /// <summary>
    /// The engine's gate for what the open project contains, asked before producing or exporting it.
    /// </summary>
    public interface IProjectInfoGate
    {
        bool HasAudio();

        /// <summary>
        /// True when there is audio between the two times (timeline units).
        /// </summary>
        bool HasAudioInRange(long startTime, long endTime);

        bool HasCaptions();

        bool HasHotspots();

        bool HasMarkers();

        bool HasQuizzes();

        bool HasScreenText();

        /// <summary>
        /// End of the timeline in timeline units, leaving out hidden and muted tracks.
        /// </summary>
        long GetTimelineEndTimeNotIncludingHiddenAndMutedTracks();

        /// <summary>
        /// Height in pixels of the caption bar a produced video of the given size gets.
        /// </summary>
        int GetProductionCaptionBarHeight(int width, int height);
    }
}
