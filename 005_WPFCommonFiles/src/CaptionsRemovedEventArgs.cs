/*
 * Batches caption removals into one event; Data is get-only and starts empty, so senders add to
 * it.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles
{
    public class CaptionsRemovedEventArgs : EventArgs
    {
        public List<CaptionRemovedEventArgs> Data { get; } = new List<CaptionRemovedEventArgs>();
    }
}
