/*
 * Batches caption additions into one event; Data is get-only and starts empty, so senders add to
 * it.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles
{
    public class CaptionsAddedEventArgs : EventArgs
    {
        public List<CaptionAddedEventArgs> Data { get; } = new List<CaptionAddedEventArgs>();
    }
}
