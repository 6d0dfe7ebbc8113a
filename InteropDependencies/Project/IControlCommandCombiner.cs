namespace InteropDependencies.Project
{
    /// <summary>
    /// Folds the many small edits one control makes while it is used (a slider drag, a color picker,
    /// a live preview) into a single undo step of the engine's command history.
    /// </summary>
    public interface IControlCommandCombiner
    {
        /// <summary>
        /// Starts collecting the commands that follow into one step.
        /// </summary>
        void BeginCommandCombining();

        /// <summary>
        /// Ends collecting. When <paramref name="discardCommands"/> is true, nothing was really
        /// changed and the collected commands are dropped instead of kept as one step.
        /// </summary>
        void EndCommandCombining(bool discardCommands);
    }
}
