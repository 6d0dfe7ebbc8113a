using System;
using WPFTimeline.Interfaces;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    /// <summary>
    /// Contract for one timeline tab.
    /// </summary>
    public interface ITimelineTabViewModel
    {
        /// <summary>
        /// The media host of the tab.
        /// </summary>
        IMediaHost MediaHost { get; }

        /// <summary>
        /// Whether or not the close button should be shown.
        /// </summary>
        bool CanClose { get; }

        /// <summary>
        /// Called when the tab is closing.
        /// Deallocates and stops anything that needs to be taken care of.
        /// </summary>
        void CleanUp();

        /// <summary>
        /// Fired when the close button is clicked.
        /// </summary>
        event EventHandler<EventArgs> CloseRequested;
    }
}
