using System;

namespace InteropDependencies.Timeline
{
    /// <summary>
    /// Raised when the engine asks the timeline to open the tab of a mixer (the inside of a group).
    /// </summary>
    public class OpenTabForMixerEventArgs : EventArgs
    {
        public OpenTabForMixerEventArgs(ObjectId mixerId)
        {
            MixerId = mixerId;
        }

        public ObjectId MixerId { get; }
    }
}
