/*
 * Declares checking for, handling and deleting a recovered project, with flags that report its
 * state.
 */
namespace WPFCommonFiles.Project;

public interface IProjectRecoverer
{
    bool HasRecoveredProject { get; }

    bool ShouldOpenRecoveredProject { get; set; }

    void CheckForRecoveredProject();

    bool HandleRecoveredProject();

    void DeleteRecoveredProject();

}
