/*
 * Updater state that is activated synchronously through Activate.
 */
namespace WPFCommonFiles.Updater.States;

public interface ISyncUpdaterState : IUpdaterState
{
    void Activate();
}
