/*
 * Gathers duration-change requests for media and routes them through Prism events. Three sources
 * build DurationChangeInfo entries and publish PromptForDurationChangeEvent: the offset command,
 * the plain command, and the timeline gate's MediaDurationRequest. The return path subscribes to
 * ChangeDurationForMediaEvent and forwards its entries to ITimeline.ChangeMediaDuration as id and
 * range pairs. Stitched media contribute only the image segment under the given offset, while
 * other adjustable media contribute their full range from 0 to Duration.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Timeline;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.MediaDuration
{
    public class MediaDurationModifierViewModel : ViewModelBase, IMediaDurationModifierViewModel
    {
        private readonly ITimeline _timelineGate;
        private readonly IEventAggregator _eventAggregator;
        private readonly IMediaProvider _mediaProvider;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;

        private ICommand? _changeMediaDurationAtOffsetCommand;
        private ICommand? _changeMediaDurationCommand;

        public MediaDurationModifierViewModel(ITimeline timelineGate, IEventAggregator eventAggregator, IMediaProvider mediaProvider, IPixelsPerFrameProvider pixelsPerFrameProvider)
        {
            _timelineGate = timelineGate ?? throw new ArgumentNullException(nameof(timelineGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));

            _timelineGate.MediaDurationRequest += MediaDurationRequestHandler;
            _eventAggregator.GetEvent<ChangeDurationForMediaEvent>().Subscribe(ChangeMediaDuration);
        }

        /// <summary>
        /// The stitched check comes first, so stitched media never take the whole-duration branch
        /// even if CanAdjustDuration is set. Media matching neither branch are skipped, and an
        /// empty list is still published.
        /// </summary>
        private void ChangeSelectedMediaDurationAtOffset(double pixelOffset)
        {
            List<DurationChangeInfo> durationChangeInfos = new();

            foreach (var media in _mediaProvider.SelectedMedia())
            {
                if(media is StitchedMediaViewModel svm)
                {
                    var ms = GetImageMediaSegmentAtPixelOffset(svm, pixelOffset);
                    if(ms != null)
                    {
                        durationChangeInfos.Add(new DurationChangeInfo
                        {
                            Media = svm,
                            ParametricRange = ms.ParametricRange
                        });
                    }
                }
                else if (media.CanAdjustDuration)
                {
                    durationChangeInfos.Add(new DurationChangeInfo
                    {
                        Media = media,
                        ParametricRange = new(0, media.MediaTimeDetails.Duration)
                    });
                }
            }

            _eventAggregator.GetEvent<PromptForDurationChangeEvent>().Publish(durationChangeInfos);
        }

        /// <summary>
        /// Applies the same per-media rules as the execute method and returns true at the first
        /// media that would produce an entry.
        /// </summary>
        private bool CanChangeMediaDurationAtOffset(double pixelOffset)
        {
            foreach (var media in _mediaProvider.SelectedMedia())
            {
                if(media is StitchedMediaViewModel svm)
                {
                    if(GetImageMediaSegmentAtPixelOffset(svm, pixelOffset) != null)
                    {
                        return true;
                    }
                }
                else if(media.CanAdjustDuration)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The offset becomes time units rather than frames, because Duration and segment ranges
        /// are compared in those units. Times below 0 or above Duration give null. Both segment
        /// ends are inclusive, so a time on a shared boundary matches the earlier segment in
        /// sequence order, and only segments flagged as Image qualify.
        /// </summary>
        private InteropDependencies.MediaSegment? GetImageMediaSegmentAtPixelOffset(IMediaViewModel mediaVM, double pixelOffset)
        {
            var timeOnMedia = _pixelsPerFrameProvider.PixelsToTimeUnits(pixelOffset);
            if(timeOnMedia > mediaVM.MediaTimeDetails.Duration || timeOnMedia < 0)
            {
                return null;
            }
            return mediaVM.MediaSegments.Where(ms => ms.ParametricRange.Start <= timeOnMedia && ms.ParametricRange.End >= timeOnMedia && ms.MediaType.HasFlag(InteropDependencies.Media.MediaTypes.Image)).FirstOrDefault();
        }

        /// <summary>
        /// The command is created on first access and reused after that.
        /// </summary>
        public ICommand ChangeMediaDurationAtOffsetCommand => _changeMediaDurationAtOffsetCommand ??= new RelayCommand<double>(ChangeSelectedMediaDurationAtOffset, CanChangeMediaDurationAtOffset);

        private bool CanChangeMediaDuration()
        {
            return _mediaProvider.SelectedMedia().Any(mediaVMB => mediaVMB.CanAdjustDuration);
        }

        /// <summary>
        /// The published sequence is a deferred LINQ query, so the selection is read when
        /// subscribers enumerate it and read again on each enumeration.
        /// </summary>
        private void ChangeMediaDuration()
        {
            var eventArgs = _mediaProvider.SelectedMedia().Where(m => m.CanAdjustDuration).Select(m => new DurationChangeInfo
            {
                Media = m,
                ParametricRange = new(0, m.MediaTimeDetails.Duration)
            });

            _eventAggregator.GetEvent<PromptForDurationChangeEvent>().Publish(eventArgs);
        }

        public ICommand ChangeMediaDurationCommand => _changeMediaDurationCommand ??= new RelayCommand(ChangeMediaDuration, CanChangeMediaDuration);

        /// <summary>
        /// Ids from the gate are mapped back to view models through MediaFromId, with each range
        /// passed through unchanged; this mapping is deferred too.
        /// </summary>
        private void MediaDurationRequestHandler(object? sender, MediaDurationRequestEventArgs args)
        {
            _eventAggregator.GetEvent<PromptForDurationChangeEvent>().Publish(
                args.DurationChangeInfos.Select(dci => new DurationChangeInfo
                {
                    Media = _mediaProvider.MediaFromId(dci.Item1),
                    ParametricRange = dci.Item2
                }));
        }

        /// <summary>
        /// This overload is the ChangeDurationForMediaEvent subscriber set up in the constructor;
        /// it reduces each entry to its media id and range for the timeline gate.
        /// </summary>
        private void ChangeMediaDuration(ChangeDurationForMediaEventArgs e)
        {
            _timelineGate.ChangeMediaDuration(e.DurationChangeInfos.Select(dci => (dci.Media.MediaId, dci.ParametricRange)));
        }
    }
}
