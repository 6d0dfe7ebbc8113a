/*
 * Backs the properties panel shown when rev media is selected on the timeline. The three commands
 * forward directly to the properties gate. UpdateUI copies the media name from the header view
 * model, then reads the screen, camera, background and multi-selection flags from the gate. Each
 * value goes through SetProperty so bound views refresh. Nothing here subscribes to selection
 * changes, so the owner must call UpdateUI whenever the selection may have changed.
 */
using System;
using System.Windows.Input;
using WPFCommonFiles.Interfaces;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.RevMedia;

public class RevMediaPropertiesViewModel : ViewModelBase
{
    private readonly IPropertiesPanel _propertiesGate;
    private readonly ITimelineSelectionState _timelineSelectionState;
    private string _revMediaName;
    private bool _revMediaHasScreen;
    private bool _revMediaHasCamera;
    private bool _revMediaHasBackground;
    private bool _hasMultiRevMedia;
    public IHeaderTitleViewModel HeaderTitleViewModel { get; }

    /// <summary>
    /// All three dependencies are required, and a null one throws ArgumentNullException before any
    /// command is built.
    /// </summary>
    public RevMediaPropertiesViewModel(IHeaderTitleViewModel headerTitleViewModel, ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesGate)
    {
        HeaderTitleViewModel = headerTitleViewModel ?? throw new ArgumentNullException(nameof(headerTitleViewModel));
        _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        _propertiesGate = propertiesGate ?? throw new ArgumentNullException(nameof(propertiesGate));

        // The commands change no local state, so the flags below show a selection's effect only
        // after the next UpdateUI.
        SelectScreenCommand = new ActionCommand(() => _propertiesGate.SelectRevMediaScreen());
        SelectCameraCommand = new ActionCommand(() => _propertiesGate.SelectRevMediaCamera());
        SelectBackgroundCommand = new ActionCommand(() => _propertiesGate.SelectRevMediaBackground());
    }

    public ICommand SelectScreenCommand { get; }
    public ICommand SelectCameraCommand { get; }
    public ICommand SelectBackgroundCommand { get; }
    public string RevMediaName
    {
        get => _revMediaName;
        set => SetProperty(ref _revMediaName, value);
    }

    public bool RevMediaHasScreen
    {
        get => _revMediaHasScreen;
        set => SetProperty(ref _revMediaHasScreen, value);
    }

    public bool RevMediaHasCamera
    {
        get => _revMediaHasCamera;
        set => SetProperty(ref _revMediaHasCamera, value);
    }

    public bool RevMediaHasBackground
    {
        get => _revMediaHasBackground;
        set => SetProperty(ref _revMediaHasBackground, value);
    }

    public bool HasMultiRevMedia
    {
        get => _hasMultiRevMedia;
        set => SetProperty(ref _hasMultiRevMedia, value);
    }

    public void UpdateUI()
    {
        // When rev media is not selected, the earlier values are kept rather than cleared.
        if (_timelineSelectionState.RevMediaSelected)
        {
            RevMediaName = HeaderTitleViewModel.MediaName;
            // The four flags are all read from the result of this single GetRevMediaArgs call.
            var args = _propertiesGate.GetRevMediaArgs();
            RevMediaHasScreen = args.RevMediaHasScreen;
            RevMediaHasCamera = args.RevMediaHasCamera;
            RevMediaHasBackground = args.RevMediaHasBackground;
            HasMultiRevMedia = args.HasMultiRevMedia;
        }
    }
    
}
