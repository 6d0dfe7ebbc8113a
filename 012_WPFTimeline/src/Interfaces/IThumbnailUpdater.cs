/*
 * Requests a thumbnail refresh for one concrete MediaViewModelBase.
 */
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Interfaces;

public interface IThumbnailUpdater
{
	void UpdateThumbnail(MediaViewModelBase mediaViewModelBase);
}
