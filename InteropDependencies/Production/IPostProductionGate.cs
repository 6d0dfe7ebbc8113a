namespace InteropDependencies.Production
{
    /// <summary>
    /// The engine's gate for producing a project and for the work done on the produced video
    /// afterwards (the interactive player files).
    /// </summary>
    public interface IPostProductionGate
    {
        /// <summary>
        /// Starts producing the project. <paramref name="selectionRange"/> is the start and the
        /// length (timeline units) of the part to produce; null produces the whole project.
        /// </summary>
        void StartProduction(System.Tuple<long, long> selectionRange, string project);

        /// <summary>
        /// Writes the interactive player files for a produced video.
        /// </summary>
        void PostProduction(SmartPlayerOptions options);

        /// <summary>
        /// Height in pixels of the caption bar the player shows below a video of the given size.
        /// </summary>
        int GetCaptionBarHeight(int width, int height);
    }
}
