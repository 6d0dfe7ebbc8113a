namespace WPFCommonFiles.CursorPath
{
    /// <summary>
    /// Decides whether cursor-path editing can start, and starts, stops or toggles it.
    /// </summary>
    public interface ICursorPathEditCoordinator
    {
        /// <summary>
        /// Check this before calling StartEditing.
        /// </summary>
        bool CanEdit();

        void StartEditing();

        void StopEditing();

        bool ShouldCoordinateEditing();

        /// <summary>
        /// Starts editing when nothing selected is being edited, otherwise stops it.
        /// </summary>
        void CoordinateEditing();
    }
}
