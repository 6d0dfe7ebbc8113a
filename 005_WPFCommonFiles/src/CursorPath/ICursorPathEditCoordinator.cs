namespace WPFCommonFiles.CursorPath
{
    /// <summary>
    /// Starts and stops cursor path editing for the timeline and the properties panel.
    /// </summary>
    public interface ICursorPathEditCoordinator
    {
        /// <summary>
        /// Check this before calling StartEditing.
        /// </summary>
        bool CanEdit();

        void StartEditing();

        void StopEditing();

        /// <returns>whether the selection is one that cursor path editing applies to</returns>
        bool ShouldCoordinateEditing();

        /// <summary>
        /// Starts editing when it should start, otherwise stops it.
        /// </summary>
        void CoordinateEditing();
    }
}
