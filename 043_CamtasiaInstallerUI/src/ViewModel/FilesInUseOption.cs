/*
 * The two ways offered for handling files that are in use.
 */
namespace CamtasiaInstallerUI.ViewModel;

public enum FilesInUseOption
{
    AutoClose,
    Ignore,
}
