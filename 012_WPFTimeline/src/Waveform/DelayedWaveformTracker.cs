/*
 * Holds back waveform id assignments while a tool drag-drop is in progress and applies them once
 * it ends. Drag start and completion events from the Prism event aggregator toggle
 * IsDelayWaveformLoading. Track queues one pending waveform id per media. Turning the flag off
 * writes every queued id onto its media and empties the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Events;
using InteropDependencies;
using WPFCommonFiles.Drags;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Waveform
{
    public class DelayedWaveformTracker : IDelayedWaveformTracker
    {
        private bool _isDelayWaveformLoading = false;
        private readonly List<DelayedMedia> _delayedMedias = new List<DelayedMedia>();

        public DelayedWaveformTracker(IEventAggregator eventAggregator)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            eventAggregator.GetEvent<ToolDragDropStartedEvent>().Subscribe(() =>
            {
                IsDelayWaveformLoading = true;
            });

            eventAggregator.GetEvent<ToolDragDropCompletedEvent>().Subscribe(() =>
            {
                IsDelayWaveformLoading = false;
            });
        }

        public bool IsDelayWaveformLoading
        {
            get
            {
                return _isDelayWaveformLoading;
            }

            // Setting the flag to true leaves the queue alone. Only setting it to false, from the
            // completion event or a direct call, flushes it, and doing so with an empty queue does
            // nothing.
            set
            {
                _isDelayWaveformLoading = value;

                if (!_isDelayWaveformLoading)
                {
                    foreach (var delayedMedia in _delayedMedias)
                    {
                        delayedMedia.Media.WaveformId = delayedMedia.WaveformId;
                    }

                    _delayedMedias.Clear();
                }
            }
        }

        public IReadOnlyCollection<DelayedMedia> DelayedMedias => _delayedMedias.AsReadOnly();

        public void Track(IMediaViewModel media, ObjectId waveformId)
        {
            // Media are matched by reference, so tracking the same media twice keeps one entry
            // with the latest id.
            var item = _delayedMedias.FirstOrDefault((dm) => dm.Media == media);

            if (item == null)
            {
                var delayedMedia = new DelayedMedia { Media = media, WaveformId = waveformId };

                _delayedMedias.Add(delayedMedia);
            }
            else
            {
                item.WaveformId = waveformId;
            }
        }

        public void ResetAll()
        {
            // Drops pending ids without writing them onto their media.
            _delayedMedias.Clear();
        }

        public class DelayedMedia
        {
            public IMediaViewModel Media { get; set; }

            public ObjectId WaveformId { get; set; }
        }
    }
}
