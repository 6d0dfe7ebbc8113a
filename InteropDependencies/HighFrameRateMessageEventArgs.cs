using System;
namespace InteropDependencies
{
    /// <summary>
    /// Holds Information about an High Frame Rate Message Event
    /// </summary>
    public class HighFrameRateMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Choice from the high frame rate prompt: whether to switch editing rate and remember that
        /// choice.
        /// </summary>
        public bool AdjustEditingRate { get; set; }
        public bool RememberSelection { get; set; }
        /// <summary>
        /// Prior and potential rates let the handler apply or restore the editing rate.
        /// </summary>
        public int PriorEditingRate { get; set; }
        public int PotentialNewEditingRate { get; set; }
    }
}
