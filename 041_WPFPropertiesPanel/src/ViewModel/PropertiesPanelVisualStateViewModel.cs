/*
 * Tracks whether the properties panel is open. The command flips the flag, and a
 * FocusOnMarkerNameEvent published through the Prism event aggregator sets it to true. Both paths
 * write through the IsPanelOpen setter, which stores the value with SetProperty so that bound
 * views can react.
 */
using System;
using System.Windows.Input;
using Prism.Events;
using WPFCommonFiles;
using WPFCommonFiles.Events;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel;

public class PropertiesPanelVisualStateViewModel : ViewModelBase, IPropertiesPanelVisualState
{
    private readonly IEventAggregator _eventAggregator;
    private bool _isPanelOpen;

    public PropertiesPanelVisualStateViewModel(IEventAggregator eventAggregator)
    {
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        // The subscription lives as long as this instance, so focusing a marker name reopens a
        // closed panel and leaves an open one open.
        _eventAggregator.GetEvent<FocusOnMarkerNameEvent>().Subscribe(OpenPropertiesPanel);

        TogglePropertiesCommand = new RelayCommand(ToggleProperties, () => true);
    }

    public ICommand TogglePropertiesCommand { get;  }

    private void ToggleProperties()
    {
        IsPanelOpen = !IsPanelOpen;
    }

    public bool IsPanelOpen
    {
        get => _isPanelOpen;
        set => SetProperty(ref _isPanelOpen, value);
    }


    private void OpenPropertiesPanel()
    {
        IsPanelOpen = true;
    }
}
