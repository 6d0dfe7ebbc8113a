namespace WPFCamtasia.Initialization
{
    /// <summary>
    /// Represents an editor window initializer.
    /// </summary>
    public interface IEditorInitializer
    {
        /// <summary>
        /// Does any startup tasks that require the editor window.
        /// </summary>
        void DoStartupTasksAfterEditorWndInit();
    }
}
