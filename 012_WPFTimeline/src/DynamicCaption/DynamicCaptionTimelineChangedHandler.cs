/*
 * Turns three timeline events into one refresh call on the dynamic caption gate: a caption
 * timeline change, the end of a media drag, and media moved by toggling magnetic tracks. The
 * subscriptions are made in the constructor, and the aggregator is not kept after that.
 */
using System;
using InteropDependencies.DynamicCaption;
using WPFCommonFiles.Interfaces;
using Prism.Events;
using WPFCommonFiles.Events;

namespace WPFTimeline.DynamicCaption;

public class DynamicCaptionTimelineChangedHandler
{
    private readonly IDynamicCaptionGate _dynamicCaptionGate;

    public DynamicCaptionTimelineChangedHandler(IDynamicCaptionGate dynamicCaptionGate, IEventAggregator eventAggregator)
    {
        _dynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
        if (eventAggregator == null)
        {
            throw new ArgumentNullException(nameof(eventAggregator));
        }
        eventAggregator.GetEvent<DynamicCaptionTimelineChangedEvent>().Subscribe(OnTimelineChanged);
        eventAggregator.GetEvent<MediaDraggerEndDragEvent>().Subscribe(OnTimelineChanged);
        eventAggregator.GetEvent<MediaChangedFromMagneticTrackTogglingEvent>().Subscribe(OnTimelineChanged);
    }

    /// <summary>
    /// Takes no payload, so all three events are handled the same way.
    /// </summary>
    private void OnTimelineChanged()
    {
        _dynamicCaptionGate.UpdatePerTimelineChange();
    }
}
