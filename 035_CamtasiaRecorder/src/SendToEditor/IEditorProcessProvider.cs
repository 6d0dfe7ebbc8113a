using WPFSharedFiles.Processes;

namespace CamtasiaRecorder.SendToEditor
{
    /// <summary>
    /// Interface for a service provider related to 
    /// editor process requests 
    /// </summary>
    public interface IEditorProcessProvider
    {
        /// <summary>
        /// Get editor process 
        /// </summary>
        /// <returns>Instance of <see cref="IProcessWrapper"/> if found, otherwise null</returns>
        IProcessWrapper GetCamtasiaEditorProcess();
    }
}
