namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Owns the editing tools. Call Initialize before use and CleanUp on shutdown.
    /// </summary>
    public interface IToolManager
    {
        void CleanUp();

        void Initialize();

        /// <summary>
        /// While locked, tools are expected to ignore editing input.
        /// </summary>
        void SetEditorLocked(bool isLocked);

        /// <summary>
        /// A tool must be active for gestures to travel from TransparentInputWindow
        /// down to the tools.  Unfortunately, we currently only call down to IToolBase.HandleTouchGesture.
        /// There is no gesture processing in any tool currently, so this is for disabling INK.
        /// </summary>
        bool IsAnyToolActive { get; }
    }
}
