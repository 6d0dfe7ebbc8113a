/*
 * Carries the playhead time that the native preview service reports through its callback.
 */
namespace ObsaDex.Luma.CSRenderLib.EventArguments;

public class ReceivedSharedPlayHeadDataUpdateEventArgs : EventArgs
{
    public long PlayheadTime { get; set; }
}
