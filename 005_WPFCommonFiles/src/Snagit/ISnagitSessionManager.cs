/*
 * Sessions are keyed by an ID string; TryGetFileToReplace follows the try pattern and returns
 * false instead of a path.
 */
namespace WPFCommonFiles.Snagit;

public interface ISnagitSessionManager
{
    void CreateSnagitSession(string filePath);
    bool TryGetFileToReplace(string sessionID, out string filePathToReplace);
    string GetEditedFileForSession(string sessionID);
    void CompleteSession(string sessionID);
}
