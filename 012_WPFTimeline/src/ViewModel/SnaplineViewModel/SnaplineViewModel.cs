using System;
using System.Linq;
using WPFCommonFiles.Interfaces;
using Prism.Mvvm;

namespace WPFTimeline.ViewModel.SnaplineViewModel
{
    /// <summary>
    /// One vertical snap line at a global frame on the timeline.
    /// </summary>
    public class SnaplineViewModel : BindableBase
    {
        private long _globalFrame;
        // Initializing `InVisibleRange` to `true` so that the `SnaplineView` displays properly when the `Snapline` is
        // instantiated. This prevents the default binding misalignment from leaving the snapline stuck hidden.
        private bool _isInVisibleRange = true;

        /// <summary>
        /// Both arguments are required; the view binds through them to place the line.
        /// </summary>
        public SnaplineViewModel(SnaplineManager snaplineManager, IPixelsPerFrameProvider pixelsPerFrameProvider)
        {
            SnaplineManager = snaplineManager ?? throw new ArgumentNullException(nameof(snaplineManager));
            PixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
        }

        public SnaplineManager SnaplineManager { get; }

        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }

        public bool IsInVisibleRange
        {
            get => _isInVisibleRange;
            set => SetProperty(ref _isInVisibleRange, value);
        }

        /// <summary>
        /// Frame index computed from the snap point's global time and the project frame duration.
        /// </summary>
        public long GlobalFrame
        {
            get => _globalFrame;
            set => SetProperty(ref _globalFrame, value);
        }
    }
}
