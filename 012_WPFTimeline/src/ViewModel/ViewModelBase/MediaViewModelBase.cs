using WPFCommonViewModel.ViewModel;

namespace WPFTimeline.ViewModel.ViewModelBase
{
    /// <summary>
    /// Base of the media items on the timeline (clips, groups, stitched media).
    /// </summary>
    public abstract partial class MediaViewModelBase : WPFCommonViewModel.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Where a media item sits relative to the timeline's viewport. The virtualized evaluator
        /// reports Visible, Buffer (near the viewport) or Hidden; the legacy one Inside, Buffer or
        /// Outside.
        /// </summary>
        public enum ViewportState
        {
            Inside,
            Buffer,
            Outside,
            Visible,
            Hidden
        }
    }
}
