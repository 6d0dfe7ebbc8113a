/*
 * Declares a prompt that returns a chosen path, a set of yes/no tests that check a file name's
 * extension, and folder handling that tests a path and resolves the project file inside a project
 * folder.
 */
namespace WPFCommonFiles.Project;

public interface IOpenProjectHelper
{
    string OpenProjectPrompt();
    bool HasValidZippedProjectExtension(string fileName);
    bool HasValidCamtasiaOnlineProjectExtension(string fileName);
    bool HasValidProjectExtension(string fileName);
    bool HasValidProjectTemplateExtension(string fileName);
    bool HasValidTemplateFileExtension(string fileName);
    bool IsProjectFolder(string fileOrFolderPath);
    string ResolveProjectFileFromProjectFolder(string projectFolderPath);
}
