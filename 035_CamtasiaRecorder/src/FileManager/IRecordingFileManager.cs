/*
 * Defines the contract for saving a recording or discarding its temporary files.
 */
namespace CamtasiaRecorder.FileManager
{
    public interface IRecordingFileManager
    {
        void SaveRecording(string source, string destination);
        void DeleteTemporaryRecording();
    }
}
