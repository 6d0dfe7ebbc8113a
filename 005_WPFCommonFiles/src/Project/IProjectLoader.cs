/*
 * Declares ways to open or start projects; only OpenProject(string?, string?) accepts nullable
 * names and returns a bool.
 */
namespace WPFCommonFiles.Project;

public interface IProjectLoader
{
    bool OpenProject(string? fileName, string? displayName);

    void OpenProject();

    void OpenTemplate(string templateFilePath);

    void NewProjectFromTemplate();

    void StartNewProject();

    void NewProject();
}
