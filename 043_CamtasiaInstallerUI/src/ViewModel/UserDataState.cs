/*
 * The two choices for existing user data: keep it or delete it.
 */
namespace CamtasiaInstallerUI.ViewModel;

public enum UserDataState
{
    Keep,
    Delete,
}
