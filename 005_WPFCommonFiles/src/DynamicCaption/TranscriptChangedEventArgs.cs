/*
 * Event data naming the media whose transcript TranscriptCache has just changed.
 */
using System;
using InteropDependencies;

namespace WPFCommonFiles.DynamicCaption;

public class TranscriptChangedEventArgs : EventArgs
{
    public TranscriptChangedEventArgs(ObjectId mediaId)
    {
        MediaId = mediaId;
    }
    public ObjectId MediaId { get; }
}
