using System;

namespace InteropDependencies.VoiceNarration
{
    /// <summary>
    /// Raised by the engine when the microphone volume setting changed.
    /// </summary>
    public class UpdateVolumeSliderEventArgs : EventArgs
    {
        public int CurrentVolumeLevel { get; set; }
    }
}
