namespace CamtasiaRecorder.Options
{
    /// <summary>
    /// Interface to opens a folder browser window to select 
    /// an output path 
    /// </summary>
    public interface IOptionsDialogFolderSelector
    {
        /// <summary>
        /// Opens a folder browser and returns 
        /// the selected folder path
        /// </summary>
        string BrowseFolder(string rootDirectory);
    }
}
