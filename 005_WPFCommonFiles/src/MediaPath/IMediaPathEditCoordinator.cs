namespace WPFCommonFiles.MediaPath
{
    public interface IMediaPathEditCoordinator
    {
        /// <summary>
        /// Check this before calling TurnOnEditMode.
        /// </summary>
        bool CanTurnOnEditMode();

        void TurnOnEditMode();

        /// <summary>
        /// Turns edit mode off and reloads the project; no problems will occur if you call this anytime.
        /// Use this for cleanup.
        /// </summary>
        void TurnOffEditMode();

        /// <returns>whether media path edit mode could have changed</returns>
        bool CanChangeEditMode();

        /// <summary>
        /// Performs the action equivalent to clicking the Edit Media Files Location button.  If another
        /// project is open, has no effect.  If the media files location is not yet being edited, begins
        /// media files location editing, after waiting for all CamCorder imports to finish.  If the media files
        /// location is already being edited, the problems with missing media files are fixed, and then the
        /// project is reloaded and media files location editing is ended.
        /// </summary>
        void ChangeEditMode();
    }
}
