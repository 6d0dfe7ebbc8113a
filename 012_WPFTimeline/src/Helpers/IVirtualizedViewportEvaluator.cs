/*
 * Contract returning a ViewportState for a single media view model that the caller passes in.
 */
using WPFTimeline.ViewModel.ViewModelBase;
using static WPFTimeline.ViewModel.ViewModelBase.MediaViewModelBase;

namespace WPFTimeline.Helpers;

public interface IVirtualizedViewportEvaluator
{
	ViewportState GetMediaViewportState(IMediaViewModel mediaViewModel);
}
