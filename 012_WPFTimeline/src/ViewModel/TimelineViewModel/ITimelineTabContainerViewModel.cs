using System.Collections.ObjectModel;
using WPFTimeline.Interfaces;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    /// <summary>
    /// Contract for the set of open timeline tabs and which one is active.
    /// </summary>
    public interface ITimelineTabContainerViewModel
    {
        /// <summary>
        /// The open tabs, one per media host.
        /// </summary>
        ObservableCollection<ITimelineTabViewModel> Tabs { get; }

        /// <summary>
        /// Media host of the active tab.
        /// </summary>
        IMediaHost ActiveMediaHost { get; }

        /// <summary>
        /// True if showing the main timeline.
        /// </summary>
        bool IsShowingMainTimeline { get; }

        /// <summary>
        /// Called by <see cref="ITimelineTabViewModel.CloseRequested"/>.
        /// </summary>
        /// <param name="mediaHost"></param>
        void CloseTimelineTab(IMediaHost mediaHost);

        /// <summary>
        /// Removes the active tab from the list of tabs.
        /// </summary>
        void CloseActiveTimelineTab();

        /// <summary>
        /// Opens a tab for the media host, or activates it if it is already open.
        /// </summary>
        void OpenTimelineTab(IMediaHost mediaHost);

        /// <summary>
        /// Closes every closable tab.
        /// </summary>
        void CloseAll();
    }
}
