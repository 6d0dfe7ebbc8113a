namespace CamtasiaRecorder.SendToEditor
{
    /// <summary>
    /// Interface for returning the editor path path
    /// </summary>
    public interface IEditorPathProvider
    {
        /// <summary>
        /// Gets editor EXE path
        /// </summary>
        string EditorExePath { get; }

    }
}
