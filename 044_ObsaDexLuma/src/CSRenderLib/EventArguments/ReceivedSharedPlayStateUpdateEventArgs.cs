/*
 * Empty event arguments that only signal a change in shared play state.
 */
namespace ObsaDex.Luma.CSRenderLib.EventArguments;

public class ReceivedSharedPlayStateUpdateEventArgs : EventArgs
{
}
