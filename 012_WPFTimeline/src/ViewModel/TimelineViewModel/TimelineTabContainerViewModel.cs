/*
 * Manages the open timeline tabs, one per media host, and tells the timeline gate which mixer is
 * active whenever the selection changes. Tabs are opened from the Prism OpenTimelineTabEvent, from
 * the gate's OpenTabForMixer event, or from the open-group command. Tabs are closed by the
 * container's own methods or by a tab raising CloseRequested. Every open, close and selection
 * change goes through the SelectedTabIndex setter, which raises the dependent property changes,
 * pushes the mixer id and preview flag to the gate, and publishes the newly selected host. Reads
 * and writes of Tabs and the selected index are taken under _lockTabs; C# locks are reentrant, so
 * nested locking through property calls does not deadlock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using Prism.Events;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.Events;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.ViewModel.TimelineViewModel
{
    /// <summary>
    /// Holds the timeline tabs and keeps the host told which mixer is active; Tabs is guarded by
    /// _lockTabs and the selected index is -1 while no tab is selected.
    /// </summary>
    public class TimelineTabContainerViewModel : WPFCommonViewModel.ViewModel.ViewModelBase, ITimelineTabContainerViewModel
    {

        private readonly object _lockTabs = new();
        public ObservableCollection<ITimelineTabViewModel> Tabs { get; } = new();
        private int _selectedTabIndex = -1;
        private bool _shouldPreviewGroupWithContext = true;

        private readonly ITimeline _timelineGate;
        private readonly IEventAggregator _eventAggregator;
        private readonly IMediaProvider _mediaProvider;
        private ICommand? _openGroup;
        private ICommand? _closeGroup;

        public TimelineTabContainerViewModel(ITimeline timelineGate, IEventAggregator eventAggregator, IMediaProvider mediaProvider)
        {
            _timelineGate = timelineGate ?? throw new ArgumentNullException(nameof(timelineGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));

            // Events published on the aggregator open or select a tab for the given host through
            // the same path as direct calls.
            _eventAggregator.GetEvent<OpenTimelineTabEvent>().Subscribe(OpenTimelineTab);

            // HasMultipleTabs is computed rather than stored, so each add or remove must raise its
            // change here.
            Tabs.CollectionChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(HasMultipleTabs));
            };
            _timelineGate.OpenTabForMixer += OnOpenTabForMixer;
        }

        private void OnOpenTabForMixer(object? sender, OpenTabForMixerEventArgs e)
        {
            // Mixer ids with no matching host are ignored.
            var mediaHostToOpen = _mediaProvider.MediaHostWithMixerId(e.MixerId);
            if (mediaHostToOpen != null)
            {
                OpenTimelineTab(mediaHostToOpen);
            }
        }

        public void OpenTimelineTab(IMediaHost mediaHost)
        {
            // If the tab with this media host already exists, select it
            var existingTab = FindTab(mediaHost);
            // Assigning the index the tab already has raises nothing, so re-opening the selected
            // tab is silent.
            if (existingTab != null)
            {
                int selectedTabIndex = -1;
                lock (_lockTabs)
                {
                    selectedTabIndex = Tabs.IndexOf(existingTab);
                }
                SelectedTabIndex = selectedTabIndex;
                return;
            }

            // Otherwise, create a new tab, add it, and set it to be the active tab
            var tab = new TimelineTabViewModel(mediaHost);
            tab.CloseRequested += TimelineTab_CloseRequested;

            int index;
            lock (_lockTabs)
            {
                Tabs.Add(tab);
                // The index is read under the lock so it names the tab just appended. The setter
                // then runs outside the lock.
                index = Tabs.Count - 1;
            }
            SelectedTabIndex = index;

        }

        public void CloseTimelineTab(IMediaHost mediaHost)
        {
            RemoveTab(mediaHost);
        }

        public void CloseAll()
        {
            lock (_lockTabs)
            {
                // The loop works on a copy, because removing from the collection while enumerating
                // it would throw. CanClose is not checked here, so the main timeline tab is
                // removed as well.
                var snapShot = Tabs.ToList();
                foreach (var tab in snapShot)
                {
                    tab.CleanUp();
                    Tabs.Remove(tab);
                }
            }
            SelectedTabIndex = -1;
        }

        public void CloseActiveTimelineTab()
        {
            // With no active host, FindTab gets null. Tabs created here never have a null host, so
            // nothing matches and nothing happens.
            CloseTimelineTab(ActiveMediaHost);
        }

        // Consider this to be threadsafe
        public bool HasMultipleTabs
        {
            get
            {
                lock (_lockTabs)
                {
                    return Tabs.Count > 1;
                }
            }
        }

        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                bool changed = false;
                lock (_lockTabs)
                {
                    // SetProperty returns false for an unchanged value, so the gate and
                    // subscribers are only notified on a real change.
                    changed = SetProperty(ref _selectedTabIndex, value);
                }

                if (changed)
                {
                    OnPropertyChanged(nameof(IsShowingMainTimeline));
                    OnPropertyChanged(nameof(ActiveMediaHost));

                    // Notify the timeline of the changed active mixer.
                    var activeMediaHost = ActiveMediaHost;
                    // When no tab is selected, the gate is sent an ObjectId of -1.
                    var mixerId = activeMediaHost?.MixerId ?? new ObjectId(-1);
                    _timelineGate.NotifyActiveMixerChanged(mixerId);
                    // The preview flag is re-sent on every tab switch, not only when it changes,
                    // so the newly active mixer gets the current setting.
                    _timelineGate.NotifyPreviewWithContextChanged(ShouldPreviewGroupWithContext);
                    if (activeMediaHost != null)
                    {
                        _eventAggregator.GetEvent<SelectedTimelineTabHasChangedEvent>().Publish(activeMediaHost);
                    }
                }
            }
        }

        public IMediaHost? ActiveMediaHost
        {
            get
            {
                lock (_lockTabs)
                {
                    // An index of -1 maps to no host. Any other value is used directly as a
                    // position in Tabs.
                    var selectedTabIndex = SelectedTabIndex;
                    return selectedTabIndex == -1 ? null : Tabs[selectedTabIndex].MediaHost;
                }
            }
        }

        private void TimelineTab_CloseRequested(object? sender, EventArgs e)
        {
            // The sender is the tab that raised CloseRequested. The lookup below goes by its host,
            // so a stale sender simply finds nothing.
            var tab = sender as ITimelineTabViewModel;
            var mediaHost = tab!.MediaHost;
            RemoveTab(mediaHost);
        }

        private void RemoveTab(IMediaHost mediaHost)
        {
            // Find the tab with the corresponding media host and close it
            var tab = FindTab(mediaHost);
            // Main timeline tabs report CanClose false and are never removed here.
            if (tab == null || !tab.CanClose)
            {
                return;
            }

            lock (_lockTabs)
            {
                int removedIndex = Tabs.IndexOf(tab);
                tab.CleanUp();
                Tabs.Remove(tab);

                // Keeps the selection in range after a removal, e.g. index 3 with three tabs left
                // becomes 2; a removed tab before the active one shifts the index down, and removing
                // the active tab always re-notifies the tab now under the index.
                var newIndex = SelectedTabIndex;
                if (removedIndex < newIndex)
                {
                    newIndex--;
                }
                else if (removedIndex == newIndex)
                {
                    // Resetting the field directly, bypassing the setter, makes the following
                    // assignment count as a change even when the number is the same. For example,
                    // with tabs A, B, C and B selected at 1, removing B leaves index 1 pointing at
                    // C, and C is still announced to the gate.
                    _selectedTabIndex = -1;
                }
                SelectedTabIndex = newIndex.Clamp(0, Math.Max(0, Tabs.Count - 1));
            }
            
            // The handler is detached after the lock is released. A tab that is not found or
            // cannot close keeps its subscription.
            tab.CloseRequested -= TimelineTab_CloseRequested;
        }

        private ITimelineTabViewModel? FindTab(IMediaHost mediaHost)
        {
            lock (_lockTabs)
            {
                // Interface-typed == compares references, so only the exact host instance matches.
                // The first match wins.
                return Tabs.FirstOrDefault(tab => tab.MediaHost == mediaHost);
            }
        }

        public bool ShouldPreviewGroupWithContext
        {
            get => _shouldPreviewGroupWithContext;
            set
            { 
                if (SetProperty(ref _shouldPreviewGroupWithContext, value))
                {
                    // The gate learns of the new value only when it actually differs.
                    _timelineGate.NotifyPreviewWithContextChanged(value);
                }
            }
        }

        public bool IsShowingMainTimeline
        {
            get { return (ActiveMediaHost != null && ActiveMediaHost.IsMainTimeline); }
        }

        private void OpenSelectedGroup()
        {
            // Only non-rev GroupViewModel items count. If the selection has zero or several such
            // groups, nothing is opened.
            var selectedGroupVms = _mediaProvider.SelectedMedia().Where(media => media is GroupViewModel && media.IsRevMedia == false).Cast<GroupViewModel>();
            if (selectedGroupVms.Count() == 1)
            {
                OpenTimelineTab(selectedGroupVms.First().MediaHostViewModel);
            }
        }

        /// <summary>
        /// Each command is created on first access and the same instance is returned afterwards.
        /// </summary>
        public ICommand OpenGroupCommand => _openGroup ?? (_openGroup = new RelayCommand(OpenSelectedGroup));
        public ICommand CloseActiveTabCommand => _closeGroup ?? (_closeGroup = new RelayCommand(CloseActiveTimelineTab));
    }
}
