/*
 * Prism pub/sub events announce that Audiate media was added, changed or removed; the added and
 * removed payloads carry the affected media view model, while the changed payload carries nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Prism.Events;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.TimelineUI.Audiate
{
    [ExcludeFromCodeCoverage]
    public class AudiateMediaAddedEvent : PubSubEvent<AudiateMediaAddedEventArgs>
    { }

    [ExcludeFromCodeCoverage]
    public class AudiateMediaAddedEventArgs : EventArgs
    {
        public AudiateMediaAddedEventArgs(IMediaViewModel mediaViewModel)
        {
            MediaViewModel = mediaViewModel;
        }

        public IMediaViewModel MediaViewModel { get; }
    }

    [ExcludeFromCodeCoverage]
    public class AudiateMediaChangedEvent : PubSubEvent<AudiateMediaChangedEventArgs>
    { }

    /// <summary>
    /// Empty payload: publishing it only signals a change, and subscribers recompute from state
    /// they already hold.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AudiateMediaChangedEventArgs : EventArgs
    {
    }

    [ExcludeFromCodeCoverage]
    public class AudiateMediaRemovedEvent : PubSubEvent<AudiateMediaRemovedEventArgs>
    { }

    [ExcludeFromCodeCoverage]
    public class AudiateMediaRemovedEventArgs : EventArgs
    {
        public AudiateMediaRemovedEventArgs(IMediaViewModel mediaViewModel)
        {
            // A null media view model throws ArgumentNullException here, whereas the added args
            // store whatever they are given.
            MediaViewModel = mediaViewModel ?? throw new ArgumentNullException(nameof(mediaViewModel));
        }
        
        public IMediaViewModel MediaViewModel { get; }
    }
}
