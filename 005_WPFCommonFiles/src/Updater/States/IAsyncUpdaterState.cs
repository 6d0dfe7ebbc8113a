/*
 * Updater state that is activated asynchronously through ActivateAsync.
 */
using System.Threading.Tasks;

namespace WPFCommonFiles.Updater.States;

public interface IAsyncUpdaterState : IUpdaterState
{
    Task ActivateAsync();
}
