using System;

namespace InteropDependencies.DynamicCaption
{
    /// <summary>
    /// Raised when the engine finished transcribing media for dynamic captions.
    /// </summary>
    public class DynamicCaptionTranscriptionEventArgs : EventArgs
    {
    }
}
