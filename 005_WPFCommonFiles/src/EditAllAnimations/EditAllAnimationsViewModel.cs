/*
 * View model for the edit-all-animations toggle and the visibility of its buttons. UpdateUI reads
 * animation details for the current timeline selection from the properties panel and sets three
 * visibility flags. The toggle command may show a tip dialog and save the user's show-again
 * choice. It turns the option back off if the dialog is declined and then raises
 * EditAllAnimationsChanged.
 */
using System;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.EditAllAnimations;

public class EditAllAnimationsViewModel : ViewModelBase, IEditAllAnimationsViewModel
{
    public event EventHandler? EditAllAnimationsChanged;

    private readonly IEditorConfig _editorConfig;
    private readonly IEditAllAnimationsDialogDisplayer _editAllAnimationsDialogDisplayer;
    private readonly IPropertiesPanel _propertiesGate;
    private readonly ITimelineSelectionState _timelineSelectionState;
    private bool _editAllAnimations;
    private bool _editAllAnimationsButtonsAreVisible;
    private bool _editAllAnimationsButtonIsVisibleForEffects;
    private bool _editAllAnimationsButtonIsVisibleForAnnotations;

    public EditAllAnimationsViewModel(IEditorConfig editorConfig, IPropertiesPanel propertiesGate, ITimelineSelectionState timelineSelectionState, IEditAllAnimationsDialogDisplayer editAllAnimationsDialogDisplayer)
    {
        _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
        _editAllAnimationsDialogDisplayer = editAllAnimationsDialogDisplayer ?? throw new ArgumentNullException(nameof(editAllAnimationsDialogDisplayer));
        _propertiesGate = propertiesGate ?? throw new ArgumentNullException(nameof(propertiesGate));
        _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        EditAllAnimationsToggledCommand = new RelayCommand(OnEditAllAnimationsToggled);
    }

    public bool EditAllAnimations
    {
        get => _editAllAnimations;
        set => SetProperty(ref _editAllAnimations, value);
    }

    public bool EditAllAnimationsButtonsAreVisible
    {
        get => _editAllAnimationsButtonsAreVisible;
        set => SetProperty(ref _editAllAnimationsButtonsAreVisible, value);
    }

    public bool EditAllAnimationsButtonIsVisibleForEffects
    {
        get => _editAllAnimationsButtonIsVisibleForEffects;
        set => SetProperty(ref _editAllAnimationsButtonIsVisibleForEffects, value);
    }

    public bool EditAllAnimationsButtonIsVisibleForAnnotations
    {
        get => _editAllAnimationsButtonIsVisibleForAnnotations;
        set => SetProperty(ref _editAllAnimationsButtonIsVisibleForAnnotations, value);
    }

    /// <summary>
    /// Does nothing unless media, an effect or an annotation is selected, or when the panel returns
    /// no arguments, and the flags then keep their previous values. Example: with an animation
    /// present but no animatable effect or annotation selected, the general buttons show while the
    /// effect and annotation flags are both false.
    /// </summary>
    public void UpdateUI()
    {
        if (_timelineSelectionState.MediaSelected || _timelineSelectionState.EffectSelected || _timelineSelectionState.AnnotationSelected)
        {
            var editAllAnimationsArgs = _propertiesGate.GetEditAllAnimationsArgs();
            if (editAllAnimationsArgs is not null)
            {
                EditAllAnimationsButtonsAreVisible = editAllAnimationsArgs.HasAnimationOnSelectedMediaOrEffect;
                EditAllAnimationsButtonIsVisibleForEffects = editAllAnimationsArgs.HasAnimationOnSelectedMediaOrEffect && editAllAnimationsArgs.HasAnimatableSelectedEffect;
                EditAllAnimationsButtonIsVisibleForAnnotations = editAllAnimationsArgs.HasAnimationOnSelectedMediaOrEffect && editAllAnimationsArgs.HasAnimatableSelectedAnnotation;
            }
        }
    }

    public ICommand EditAllAnimationsToggledCommand { get; }

    /// <summary>
    /// Reads EditAllAnimations as it stands when the command runs. The tip is considered only when
    /// the option is true and the config still asks for it, so turning the option off never shows
    /// the dialog.
    /// </summary>
    private void OnEditAllAnimationsToggled()
    {
        if (EditAllAnimations && _editorConfig.GeneralConfig.ShowEditAllAnimationsTip)
        {
            var enabled = _editAllAnimationsDialogDisplayer.DisplayEditAllAnimationsTipDialog();
            // The user's show-again choice is written back to the config whatever the dialog
            // returned.
            _editorConfig.GeneralConfig.ShowEditAllAnimationsTip = _editAllAnimationsDialogDisplayer.ShowTipAgain;
            if (!enabled)
            {
                // A declined dialog switches the option back off.
                EditAllAnimations = false;
            }
        }

        // Raised on every toggle, including after the option was switched back off, so listeners
        // see the reverted value.
        EditAllAnimationsChanged?.Invoke(this, EventArgs.Empty);
    }
}
