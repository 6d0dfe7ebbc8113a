using System;

namespace InteropDependencies.VoiceNarration
{
    /// <summary>
    /// Raised by the engine with the current input level of the narration microphone.
    /// </summary>
    public class UpdateVolumeEventArgs : EventArgs
    {
        public double CurrentLevel { get; set; }
    }
}
