namespace CamtasiaRecorder.FileManager
{
    /// <summary>
    /// The temporary folder and file a recording is written to until it is saved.
    /// </summary>
    public interface ITempTrecFile
    {
        void CreateTempTrecFile();
        void DeleteTempFolder();
        string CurrentTempTrecFile { get; }
        string CurrentTempTrecFolder { get; }
    }
}
