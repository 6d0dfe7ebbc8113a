/*
 * Declares a yes/no test on a project file path.
 */
namespace WPFCommonFiles.Services;

public interface IStandAloneProjectFileChecker
{
    bool IsStandAloneProjectFile(string projectFilePath);
}
