using System;

namespace WPFTimeline {
    /// <summary>
    /// Defines arguments to report when the viewport info has changed
    /// </summary>
    public class ViewportInfoChangedEventArgs : EventArgs {
        /// <summary>
        /// A constructor
        /// </summary>
        /// <param name="endFrameChanged">A bool for whether the end frame of the viewport has changed</param>
        public ViewportInfoChangedEventArgs(bool endFrameChanged) {
            // Set only once here, so a handler can tell an end frame shift apart from other
            // viewport changes.
            EndFrameChanged = endFrameChanged;
        }

        /// <summary>
        /// Reports whether the end frame of the viewport has changed
        /// </summary>
        public bool EndFrameChanged { get; }
    }
}
