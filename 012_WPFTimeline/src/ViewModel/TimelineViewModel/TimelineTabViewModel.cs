/*
 * Represents a single timeline tab bound to one media host. The header follows the host's display
 * name through its DisplayNameChanged event. CloseTab detaches that subscription and raises
 * CloseRequested, which the container handles by removing the tab. CanClose is false for the main
 * timeline, which blocks CloseTab and disables its command.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using WPFTimeline.Interfaces;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    public class TimelineTabViewModel : BindableBase, ITimelineTabViewModel
    {
        public event EventHandler<EventArgs>? CloseRequested;

        private string _header;

        public TimelineTabViewModel(IMediaHost mediaHost)
        {
            MediaHost = mediaHost ?? throw new ArgumentNullException(nameof(mediaHost));
            Header = mediaHost.DisplayName;
            // This subscription keeps Header in step with the host until CleanUp detaches it.
            MediaHost.DisplayNameChanged += OnDisplayNameChanged;

        }

        public IMediaHost MediaHost { get; }

        public bool CanClose
        {
            get { return !MediaHost.IsMainTimeline; }
        }

        public string Header
        {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }

        private DelegateCommand? _closeTabCommand;
        /// <summary>
        /// Prism re-evaluates CanExecute from CanClose whenever a property change for CanClose is
        /// raised.
        /// </summary>
        public ICommand CloseTabCommand => _closeTabCommand ?? (_closeTabCommand = new DelegateCommand(CloseTab).ObservesCanExecute(() => CanClose));

        public void CleanUp()
        {
            // Removing an unsubscribed handler does nothing, so CleanUp can run twice: once here
            // in CloseTab and again in the container's removal.
            MediaHost.DisplayNameChanged -= OnDisplayNameChanged;
        }

        public void CloseTab()
        {
            if (!CanClose)
            {
                return;
            }

            CleanUp();
            // Raising the event does not remove the tab itself; removal depends on a subscriber
            // such as the container.
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        private void OnDisplayNameChanged(object? sender, EventArgs e)
        {
            Header = MediaHost.DisplayName;
        }
    }
}
