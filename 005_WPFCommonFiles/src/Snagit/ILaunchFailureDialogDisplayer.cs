namespace WPFCommonFiles.Snagit;

/// <summary>
/// Tells the user that Snagit could not be started.
/// </summary>
public interface ILaunchFailureDialogDisplayer
{
    void DisplaySnagitLaunchFailure();
}
