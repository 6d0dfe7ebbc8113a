/*
 * Holds a ghost word's global frame, set from a media-relative pixel offset, and signals changes.
 */
using System;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.DynamicCaption
{
    public interface IGhostWord
    {
        event EventHandler GhostWordGlobalFrameChanged;

        long GhostWordGlobalFrame { get; }

        void SetGhostWordGlobalFrame(double relativePixelOffset, IMediaViewModel mediaVM);
    }
}
