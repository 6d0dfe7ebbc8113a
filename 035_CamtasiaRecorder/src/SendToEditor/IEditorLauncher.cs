namespace CamtasiaRecorder.SendToEditor
{
    /// <summary>
    /// Interface for editor launching services
    /// </summary>
    public interface IEditorLauncher
    {
        /// <summary>
        /// Both calls take the path of the recording to hand over.
        /// </summary>
        void LaunchEditor(string filePath);
    
        void LaunchBridge(string filePath);
    }
}
