namespace WPFCamtasia.Project
{
    /// <summary>
    /// IPrepareProjectLoad defines functionality required by a class like the ProjectLoadService
    /// whi requires knowledge of whether a project load is possible before allowing it to begin.
    /// </summary>
    public interface IPrepareProjectLoad
    {
        /// <summary>
        /// PrepareForProjectLoad checks to see if a project load is possible. If it determines that a
        /// a project load cannot occur for some reason, it causes some correct action to happen,
        /// which typically includes showing an error message to the user or prompting the user with
        /// additional options for how to proceed.
        /// </summary>
        /// <returns><c>true</c> if the editor is in a state where the attempted project load can proceed.</returns>
        bool PrepareForProjectLoad();
    }
}
